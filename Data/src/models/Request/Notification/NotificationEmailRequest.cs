/*
 * Pairs the common Header with a NotificationsEmailBodyRequest mail payload.
 */
namespace Data.models.Request.Notification
{
    public class NotificationEmailRequest
    {
        public Header Header { get; set; }
        public NotificationsEmailBodyRequest Body { get; set; }
    }
}
