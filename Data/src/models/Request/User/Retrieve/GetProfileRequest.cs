/*
 * Pairs Header with a GetProfileBodyAUX, which has the same fields as CheckCredentialBody plus
 * evvanixID, including a plain Password string.
 */
namespace Data.models.Request.User.Retrieve
{
    public class GetProfileRequest
    {
        public Header Header { get; set; }
        public GetProfileBodyAUX Body { get; set; }
    }

    public class GetProfileBodyAUX
    {
        public string TipoCliente { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Idioma { get; set; }
        public string Origen { get; set; }
        public string evvanixID { get; set; }
    }
}
