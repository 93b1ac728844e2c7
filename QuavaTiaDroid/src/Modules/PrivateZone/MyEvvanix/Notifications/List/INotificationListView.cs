/*
 * Declares the notification list screen. It covers loading, content from a
 * List<ListNotifications>, the empty state, connection and retry errors, and a delete icon toggle.
 * It also navigates to deletion, to detail and back, and updates one item in place. HasConnection
 * is the only member that returns a value.
 */
using System.Collections.Generic;
using Android.Views;
using Data.models.Response.Notification;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List
{
    public interface INotificationListView
    {
        void ShowLoadingView();

        void HideLoadingView();

        void ShowNotificationContent(List<ListNotifications> notificationList);

        void ShowNotificationEmpty();

        void ShowConnectionError();

        void ShowRetryError();

        /// <summary>
        /// Receives the Android View named as the new view; the screen's current view is hidden in
        /// its favour.
        /// </summary>
        void HideCurrentView(View newView);

        void ShowDeleteIcon();

        void HideDeleteIcon();

        bool HasConnection();

        void NavigateToDeleteNotification();

        void ShowDeleteError();

        void ShowDeleteSuccess();

        void NavigationToDetail(ListNotifications notification);

        /// <summary>
        /// Takes a single ListNotifications, so one adapter entry can be refreshed without passing
        /// the whole list to ShowNotificationContent again.
        /// </summary>
        void UpdateItemInAdapter(ListNotifications notification);

        void DoBack();
    }
}
