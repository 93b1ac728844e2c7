/*
 * Declares the notification host's two moves: show the list, or show the detail of one
 * ListNotifications item.
 */
using Data.models.Response.Notification;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications
{
    public interface INotificationView
    {
        void ShowNotificationList();

        void ShowNotificationDetail(ListNotifications item);
    }
}
