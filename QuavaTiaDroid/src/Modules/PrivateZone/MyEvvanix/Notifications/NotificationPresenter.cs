/*
 * Relays list and detail requests to the host notification view; once `OnDestroy` clears the view,
 * these calls do nothing because they go through `view?.`.
 */
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications.List;
using Data.models.Response.Notification;
using Data.models.Session;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications
{
    public class NotificationPresenter : BasePresenter
    {
        private INotificationView view;
        public NotificationPresenter(INotificationView view)
        {
            this.view = view;
        }
        public void LoadNotificationList()
        {
            view?.ShowNotificationList();
        }

        public void OnClickedDetail(ListNotifications item)
        {
            view?.ShowNotificationDetail(item);
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
