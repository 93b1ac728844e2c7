using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Connect
{
    /// <summary>
    /// Forwards the connect screen taps to the view. After OnDestroy the taps do nothing.
    /// </summary>
    public class ConnectPresenter : BasePresenter
    {
        private IConnectActivityView view;

        public ConnectPresenter(IConnectActivityView view)
        {
            this.view = view;
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public void OnClickedConnect()
        {
            view?.NavigateConnect();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
