/*
 * Pairs Header with a NotificationsUpdatedBody, which names one notification by IdNotificacion, an
 * Accion string and the client it belongs to.
 */
namespace Data.models.Request.Notification
{
    public class NotificationsUpdatedRequest
    {
        public Header Header { get; set; }
        public NotificationsUpdatedBody Body { get; set; }
    }

    public class NotificationsUpdatedBody
    {
        public string IdNotificacion { get; set; }
        public string Accion { get; set; }
        public string IdCliente { get; set; }
        public string evvanixID { get; set; }
    }
}
