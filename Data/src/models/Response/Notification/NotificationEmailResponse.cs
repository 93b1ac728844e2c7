/*
 * Wraps a Header together with the error-code body declared beside ListNotifications.
 */
namespace Data.models.Response.Notification
{
    public class NotificationEmailResponse
    {
        public Header Header { get; set; }
        public NotificacionEmailBodyResponse Body { get; set; }
    }
}
