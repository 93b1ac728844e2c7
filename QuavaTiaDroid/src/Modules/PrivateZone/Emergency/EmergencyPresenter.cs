/*
 * Turns each menu tap into exactly one IEmergencyView call. The only state is the view reference,
 * held from construction until OnDestroy.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency
{
    /// <summary>
    /// Forwards the emergency menu taps to the view. After OnDestroy the taps do nothing.
    /// </summary>
    public class EmergencyPresenter : BasePresenter
    {
        private IEmergencyView view;

        public EmergencyPresenter(IEmergencyView view)
        {
            this.view = view;
        }

        public void OnClickedBlackout()
        {
            view?.NavigateToBlackoutListSupply();
        }

        public void OnClickedEmergency()
        {
            view?.NavigateToEmergency();
        }

        public void OnClickedStreetLighting()
        {
            view?.NavigateToStreetLighting();
        }

        public void OnClickedBlackoutSchedule()
        {
            view?.NavigateToBlackoutSchedule();
        }

        public void OnClickedBackButton()
        {
            // In HomeTabFragment, DoBack switches HomeActivity to its consumption tab when that is
            // the host.
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
