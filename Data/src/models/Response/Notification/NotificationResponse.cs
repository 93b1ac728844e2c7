/*
 * Models the notification-list reply: a Header plus a body with the result code, description and
 * notification entries.
 */
using System.Collections.Generic;

namespace Data.models.Response.Notification
{
    public class NotificationResponse
    {
        public Header Header { get; set; }
        public NotificationsBody Body { get; set; }
    }

    public class NotificationsBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// The elements are RealmObject instances, so the same type serves both the reply and Realm
        /// storage.
        /// </summary>
        public List<ListNotifications> Notificaciones { get; set; }
    }
}
