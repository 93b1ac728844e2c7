namespace Data.models.Request.User.Create
{
    public class NewSocialAccountRequest
    {
        public Header Header { get; set; }
        public NewSocialAccountBody Body { get; set; }
    }

    /// <summary>
    /// Filled by UserBusinessFacade from JSON text; the property names are its keys, spelled as there
    /// (socialType, ClientNumbre).
    /// </summary>
    public class NewSocialAccountBody
    {
        public string TipoCliente { get; set; }
        public string SocialId { get; set; }
        public string socialType { get; set; }
        public string Email { get; set; }
        public string Nombre { get; set; }
        public string ClientNumbre { get; set; }
        public string CPF { get; set; }
        public string ApellidoPaterno { get; set; }
        public string Origen { get; set; }
    }
}
