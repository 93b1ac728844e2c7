/*
 * Declares the notification deletion screen. InitRecyclerView seeds it with a list of
 * ListNotifications. It has an alert, a loading dialog pair, and success and error results. DoBack
 * leaves the screen.
 */
using System.Collections.Generic;
using Data.models.Response.Notification;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.Delete
{
    public interface INotificationDeleteView
    {
        void ShowDeleteError();

        void ShowDeleteSuccess();

        void ShowDeleteAlert();

        void InitRecyclerView(List<ListNotifications> notificationList);

        void ShowLoadingDialog();

        void HideLoadingDialog();

        void DoBack();
    }
}
