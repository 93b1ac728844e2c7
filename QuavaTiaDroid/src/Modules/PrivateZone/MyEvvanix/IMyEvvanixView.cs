/*
 * Declares a MyEvvanix menu screen: ten navigation targets, session close and back, and
 * notification badges both on the screen and in the menu. HasResumed and SetHasResumed read and
 * record a resumed flag held by the implementer, and ValidateNotificationUnread takes no arguments
 * and returns nothing.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix
{
    public interface IMyEvvanixView
    {
        void NavigateToNotifications();

        void NavigateToCreditCardSpace();

        void NavigateToCasesStatus();

        void NavigateToProducts();

        void NavigateToConnect();

        void NavigateToVirtualInvoice();

        void NavigateToChangePassword();

        void NavigateToChangeUsername();

        void NavigateToAddDocument();

        void NavigateToEditPersonalData();

        void CloseSession();

        void ShowNotificationBadge();

        void HideNotificationBadge();

        void DoBack();

        bool HasResumed();

        void ValidateNotificationUnread();

        void SetHasResumed(bool hasResumed);

        void ShowNotificationBadgeMenu();

        void HideNotificationBadgeMenu();
    }
}
