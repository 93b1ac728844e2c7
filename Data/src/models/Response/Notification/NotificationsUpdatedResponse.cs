/*
 * Models the reply to updating notifications, which is a Header plus a body carrying only the
 * result code and description strings.
 */
namespace Data.models.Response.Notification
{
    public class NotificationsUpdatedBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }

    public class NotificationsUpdatedResponse
    {
        public Header Header { get; set; }
        public NotificationsUpdatedBody Body { get; set; }
    }
}
