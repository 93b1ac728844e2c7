/*
 * Pairs the common Header with a NotificationsBody that names the client by IdCliente and
 * evvanixID.
 */
namespace Data.models.Request.Notification
{
    public class NotificationsRequest
    {
        public Header Header { get; set; }
        public NotificationsBody Body { get; set; }
    }

    public class NotificationsBody
    {
        public string IdCliente { get; set; }
        public string evvanixID { get; set; }
    }
}
