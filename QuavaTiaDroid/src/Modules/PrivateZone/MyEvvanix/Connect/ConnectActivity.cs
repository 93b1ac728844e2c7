/*
 * Fills BrowserLinkActivity's abstract members with this screen's layout, title, button, link and
 * analytics names. Back and button taps go to ConnectPresenter, which calls DoBack or
 * NavigateConnect on this view. NavigateConnect opens the link through the base OpenLink.
 */
using Android.App;
using Android.Content.PM;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Connect
{
    /// <summary>
    /// Presents the Connect site; the button opens it in the browser. Portrait only.
    /// </summary>
    [Activity(Label = "ConnectActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConnectActivity : BrowserLinkActivity, IConnectActivityView
    {
        private ConnectPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_connect;

        protected override int TitleId => Resource.String.connect_title;

        protected override int LinkButtonId => Resource.Id.connectButton;

        protected override int LinkId => Resource.String.connect_link;

        protected override string ScreenName => "Conecta";

        protected override string LinkEventValue => "Ir a Conecta";

        /// <summary>
        /// The presenter is kept in the field as well as returned, because OnClickedBack and
        /// OnClickedLink call it directly.
        /// </summary>
        protected override BasePresenter CreatePresenter() => presenter = new ConnectPresenter(this);

        protected override void OnClickedBack() => presenter.OnClickedBackButton();

        protected override void OnClickedLink() => presenter.OnClickedConnect();

        public void NavigateConnect()
        {
            OpenLink();
        }
    }
}
