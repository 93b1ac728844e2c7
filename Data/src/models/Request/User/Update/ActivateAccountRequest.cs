namespace Data.models.Request.User.Update
{
    public class ActivateAccountRequest
    {
        public Header Header { get; set; }
        public ActivateAccountBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text; here the flags are JSON booleans.
    /// </summary>
    public class ActivateAccountBody
    {
        public string OTP { get; set; }
        public string Idioma { get; set; }
        public string Origen { get; set; }
        public bool ComunicacionPorSms { get; set; }
        public bool ComunicacionPorEmail { get; set; }
    }
}
