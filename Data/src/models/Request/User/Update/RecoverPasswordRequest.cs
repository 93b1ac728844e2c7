namespace Data.models.Request.User.Update
{
    public class RecoverPasswordRequest
    {
        public Header Header { get; set; }
        public RecoverPasswordBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text; the flags arrive as the quoted text "True"/"False".
    /// </summary>
    public class RecoverPasswordBody
    {
        public string Username { get; set; }
        public string Idioma { get; set; }
        public string Origen { get; set; }
        public string ComunicacionPorSms { get; set; }
        public string ComunicacionPorEmail { get; set; }
        public string Canal { get; set; }
    }
}
