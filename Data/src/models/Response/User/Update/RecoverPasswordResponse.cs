/*
 * Password-recovery reply: the Header plus a body with the result code, description, a
 * CodigoValidacion value and an Email. Each is read from the JSON key of the same name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class RecoverPasswordBody
    {
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }

        [JsonProperty("CodigoValidacion")]
        public string CodigoValidacion { get; set; }

        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }
    }

    public class RecoverPasswordResponse
    {
        public Header Header { get; set; }

        public RecoverPasswordBody Body { get; set; }
    }
}
