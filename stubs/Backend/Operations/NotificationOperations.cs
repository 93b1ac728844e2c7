// Stand-in for the company's backend API: the user's notifications (what
// NotificationsServicesDelegate calls for the profile tab's list and the home's badge).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    public partial class Store
    {
        /// <summary>The notifications sent to the users, each tagged with its owner's evvanixId.</summary>
        public List<Notification> Notifications { get; set; } = new List<Notification>();
    }

    public class Notification
    {
        /// <summary>The evvanixId of the user it was sent to.</summary>
        public string EvvanixId { get; set; }
        public string IdNotificacion { get; set; }
        public string Asunto { get; set; }
        public string FechaEnvio { get; set; }
        public string TipoNotificacion { get; set; }
        public string Mensaje { get; set; }
        /// <summary>"completed" once read, anything else (e.g. "pending") while unread.</summary>
        public string Estado { get; set; }
    }
}

namespace Backend.Operations
{
    static class NotificationOperations
    {
        /// <summary>The notifications of the user (evvanixID, else IdCliente, the login name), newest first.</summary>
        [Esb("/notification/retrieve", "getNotifications")]
        static JsonObject GetNotifications(EsbCall call)
        {
            var user = Owner(call);
            if (user == null)
            {
                return Esb.Body("1", "Usuario no encontrado");
            }

            var notifications = call.Store.Notifications.Where(n => n.EvvanixId == user.EvvanixId)
                .OrderByDescending(n => n.FechaEnvio)
                .Select(n => new { n.Asunto, n.FechaEnvio, n.TipoNotificacion, n.Mensaje, n.IdNotificacion, n.Estado });

            return Esb.Body("0", "OK", new { Notificaciones = notifications.ToArray() });
        }

        /// <summary>Applies Accion to the user's notification IdNotificacion: "delete" removes it.</summary>
        [Esb("/notification/update", "updateNotifications")]
        static JsonObject UpdateNotifications(EsbCall call)
        {
            var user = Owner(call);
            var notification = user == null ? null : call.Store.Notifications
                .FirstOrDefault(n => n.EvvanixId == user.EvvanixId && n.IdNotificacion == call.Str("IdNotificacion"));
            if (notification == null)
            {
                return Esb.Body("1", "Notificación no encontrada");
            }

            if (!string.Equals(call.Str("Accion"), "delete", StringComparison.OrdinalIgnoreCase))
            {
                return Esb.Body("2", "Acción no válida");
            }

            call.Store.Notifications.Remove(notification);
            return Esb.Body("0", "OK");
        }

        static User Owner(EsbCall call)
        {
            return call.Account("IdCliente");
        }
    }
}
