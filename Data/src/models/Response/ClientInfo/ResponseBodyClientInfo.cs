/*
 * Basic client contact data: name, surnames, email and mobile number, all strings.
 */
namespace Data.models.Response.ClientInfo
{
    public class ResponseBodyClientInfo
    {
        public string Nombre { get; set; }

        public string Email { get; set; }

        public string Movil { get; set; }

        public string Apellidos { get; set; }
    }
}
