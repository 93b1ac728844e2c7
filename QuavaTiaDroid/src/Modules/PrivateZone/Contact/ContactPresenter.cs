/*
 * Pairs with the contact tab: the tab passes itself in, wires its rows and back button to these
 * handlers, and calls OnDestroy when it is destroyed.
 */
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact
{
    /// <summary>
    /// Forwards the contact menu taps to the view. After OnDestroy the taps do nothing.
    /// </summary>
    public class ContactPresenter : BasePresenter
    {
        /// <summary>
        /// Every handler reads this with ?., so once OnDestroy clears it the call is skipped
        /// instead of dereferenced.
        /// </summary>
        private IContactView view;

        public ContactPresenter(IContactView view)
        {
            this.view = view;
        }

        public void OnClickedContactForm()
        {
            view?.NavigateToContactListSupply();
        }

        public void OnClickedBranchesAndPayment()
        {
            view?.NavigateToBranchesAndPayment();
        }

        public void OnClickedAnotherWayOfPay()
        {
            view?.NavigateToAnotherWayOfPay();
        }

        public void OnClickedScheduleAppointment()
        {
            view?.NavigateToScheduleAppointment();
        }

        public void OnClickedChatToAttention()
        {
            view?.NavigateToChatToAttention();
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
