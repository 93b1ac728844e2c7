/*
 * Declares the contact menu's exits: back, supply list, branches and payment, another way of
 * paying, appointments and chat.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Contact
{
    public interface IContactView
    {
        void DoBack();

        void NavigateToContactListSupply();
        
		void NavigateToBranchesAndPayment();

        void NavigateToAnotherWayOfPay();

        void NavigateToScheduleAppointment();

        void NavigateToChatToAttention();
	}
}
