namespace Data.models.Request.User.Retrieve
{
    public class CheckCredentialRequest
    {
        public Header Header { get; set; }
        public CheckCredentialBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text with these keys.
    /// </summary>
    public class CheckCredentialBody
    {
        public string TipoCliente { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Idioma { get; set; }
        public string Origen { get; set; }
    }
}
