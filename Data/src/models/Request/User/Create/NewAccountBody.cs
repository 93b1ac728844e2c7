/*
 * Body of NewAccountRequest. It holds identity and document fields, two phone numbers, seven bool
 * consent and notification flags, the Idioma, Origen and Canal strings, and a nested InfoEmpresa.
 */
namespace Data.models.Request.User.Create
{
    public class NewAccountBody
    {
        public string TipoCliente { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string TipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        /// <summary>
        /// These seven flags are bools, so any flag the caller does not set stays false rather than
        /// null.
        /// </summary>
        public bool Consentimiento { get; set; }
        public bool ConsentimientoMarketing { get; set; }
        public bool ConsentimientoTerceros { get; set; }
        public bool ConsentimientoPerfil { get; set; }
        public bool FlagNotificacionesEmail { get; set; }
        public bool FlagFacturaElectronica { get; set; }
        public bool FlagEmailOlvidado { get; set; }
        public string Idioma { get; set; }
        public string Origen { get; set; }
        public string Canal { get; set; }
        public string evvanixID { get; set; }
        /// <summary>
        /// Nothing here creates this object, so it stays null unless the caller assigns an
        /// InfoEmpresa.
        /// </summary>
        public InfoEmpresa InfoEmpresa { get; set; }
    }
}
