/*
 * Profile fields sent as the Body of SetProfileRequest: client type, username, four name parts,
 * two phones, e-mail, document number, origin, evvanixID and use.
 */
namespace Data.models.Request.User.Update
{
    public class SetProfileBody
    {
        public string TipoCliente { get; set; }
        public string Username { get; set; }
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        public string Email { get; set; }
        public string NumeroDocumentoUsuario { get; set; }
        /// <summary>
        /// This flag and the two communication flags are bools, so they serialize as JSON
        /// true/false, not quoted text.
        /// </summary>
        public bool ConsentimientoMarketing { get; set; }
        public string Origen { get; set; }
        public bool ComunicacionPorSms { get; set; }
        public bool ComunicacionPorEmail { get; set; }
        public string evvanixID { get; set; }
        public string Uso { get; set; }
    }
}
