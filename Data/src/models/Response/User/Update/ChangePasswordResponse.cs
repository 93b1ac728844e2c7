/*
 * Change-password reply: the Header plus a body whose result code and description are bound
 * through JsonProperty to JSON keys of the same name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class ChangePasswordBody
    {
        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }

        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }
    }

    public class ChangePasswordResponse 
    {
        public ChangePasswordBody Body { get; set; }

        public Header Header { get; set; }
    }
}
