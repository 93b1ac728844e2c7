/*
 * Declares a notification detail screen. GetNotificationItem and ShowNotificationItem take no
 * arguments, so no item passes through this interface.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.Detail
{
    public interface INotificationDetailView
    {
        void DoBack();

        void GetNotificationItem();

        void ShowNotificationItem();

        void ShowLoadingView();

        void HideLoadingView();
    }
}
