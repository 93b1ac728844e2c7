/*
 * Holds notification entries as Realm objects, along with the small error-code body used by the
 * email-notification reply.
 */
using Realms;

namespace Data.models.Response.Notification
{
    /// <summary>
    /// Deriving from RealmObject makes instances persistable in Realm, and [Preserve] stops the
    /// linker from stripping each property.
    /// </summary>
    public class ListNotifications : RealmObject
    {
        // Asunto
        [PreserveAttribute]
        public string Asunto { get; set; }

        // FechaEnvio
        [PreserveAttribute]
        public string FechaEnvio { get; set; }

        // TipoNotificacion
        [PreserveAttribute]
        public string TipoNotificacion { get; set; }

        // Mensaje
        [PreserveAttribute]
        public string Mensaje { get; set; }

        // IdNotificacion
        [PreserveAttribute]
        public string IdNotificacion { get; set; }

        // Estado
        [PreserveAttribute]
        public string Estado { get; set; }
    }

    /// <summary>
    /// This body uses CodigoError and MensajeError rather than the CodigoResultado pair that other
    /// bodies use.
    /// </summary>
    public class NotificacionEmailBodyResponse
    {
        public string CodigoError { get; set; }
        public string MensajeError { get; set; }
    }

}
