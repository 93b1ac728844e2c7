/*
 * Forwards the supply picker's choice and back tap to the activity, which it holds as its concrete
 * type rather than an interface.
 */
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout
{
    /// <summary>
    /// Opens the failure follow-up of the chosen supply.
    /// </summary>
    public class BlackoutListSupplyPresenter : BasePresenter
    {
        private BlackoutListSupplyActivity view;

        public BlackoutListSupplyPresenter(BlackoutListSupplyActivity view)
        {
            this.view = view;
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            view?.NavigateToFailureAtHome(supply);
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        /// <summary>
        /// Once the view is cleared, both handlers do nothing.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
