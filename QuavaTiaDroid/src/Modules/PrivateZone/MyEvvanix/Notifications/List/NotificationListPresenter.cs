/*
 * Drives the notification list screen. It loads the user's notifications from the service, deletes
 * one on request, and marks tapped items as completed before opening their detail. A load shows
 * the loading view and hides the delete icon, checks the connection, requests notifications for
 * the stored session user, and rejects failed responses or responses of an unexpected type. It
 * then shows either the empty state or the content along with the delete icon. Every exit path
 * hides the loading view, and after `OnDestroy` clears the view, calls made through `view?.` do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Response.Notification;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List
{
    public class NotificationListPresenter : BasePresenter
    {
        INotificationListView view;
        const string ACTION_DELETE = "delete";
        const string COMPLETED = "completed";

        public NotificationListPresenter(INotificationListView view)
        {
            this.view = view;
        }

        internal void ValidateConnection()
        {
            bool hasConnection = (view?.HasConnection()).Value;
            if (hasConnection)
            {
                GetNotificationList();
                return;
            }

            view?.ShowConnectionError();
        }

        /// <summary>
        /// This is `async void`, so callers cannot await it. The outcome reaches the screen only
        /// through view callbacks.
        /// </summary>
        public async void GetNotificationList()
        {
            view?.ShowLoadingView();
            // The delete icon comes back only when content is shown, so it stays hidden on errors
            // and on an empty list.
            view?.HideDeleteIcon();
            bool hasConnection = (view?.HasConnection()).Value;

            if (!hasConnection)
            {
                view.ShowConnectionError();
                view?.HideLoadingView();
                return;
            }

            // The username comes from the first stored `UserSession`.
            var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            ServiceResponse currentState = await BusinessBase<LoadUserBusinessFacade>.Instance.GetNotification(session.Username);

            if (!currentState.Success)
            {
                view?.ShowRetryError();
                view?.HideLoadingView();
                return;
            }

            // This checks for the exact type, so a subclass of `NotificationResponse` is also
            // treated as a retry error.
            if (currentState.ResponseBody.GetType() != typeof(NotificationResponse))
            {
                view?.ShowRetryError();
                view?.HideLoadingView();
                return;
            }

            var response = (NotificationResponse)currentState.ResponseBody;
            var notifications = response.Body.Notificaciones;

            // A null list and an empty list both lead to the empty state.
            if (notifications == null || notifications.Count == 0)
            {
                view?.ShowNotificationEmpty();
                view?.HideLoadingView();
                return;
            }

            view?.ShowNotificationContent(notifications);
            view?.ShowDeleteIcon();
            view?.HideLoadingView();
        }

        public async void DeleteNotication(ListNotifications deleteItem)
        {
            view?.ShowLoadingView();
            var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

            // The request sends the notification id, the action "delete" and the session username.
            // This method does not reload the list; it only reports success or failure to the
            // view.
            ServiceResponse currentState = await
                BusinessBase<NotificationBusinessFacade>.Instance.UpdatedNotification(deleteItem.IdNotificacion, ACTION_DELETE, session.Username);

            if (!currentState.Success)
            {
                view?.ShowDeleteError();
                view?.HideLoadingView();
                return;
            }
            view?.ShowDeleteSuccess();
            view?.HideLoadingView();
        }

        public void OnNotificationItemClicked(ListNotifications notification)
        {
            // The state is compared case-insensitively. Only items that are not completed are
            // changed inside a Realm write transaction, and their row is redrawn. Every item then
            // opens its detail.
            if (!notification.Estado.ToLower().Equals(COMPLETED))
            {
                DataManager.RealmInstance.Write(() => { notification.Estado = COMPLETED; });
                view?.UpdateItemInAdapter(notification);
            }

            view?.NavigationToDetail(notification);
        }

        public void OnClickedDeleteButton()
        {
            view?.NavigateToDeleteNotification();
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
