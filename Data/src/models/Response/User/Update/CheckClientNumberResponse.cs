/*
 * Reply to a client-number check: the Header plus a body carrying the result code and description
 * alongside the Nombre, Apellido, Direccion, Grupo and TipoCliente strings.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class CheckClientNumberBody
    {
        /// <summary>
        /// Each JsonProperty name here equals its C# name, so renaming a property leaves the JSON
        /// key it reads unchanged.
        /// </summary>
        [JsonProperty("Apellido")]
        public string Apellido { get; set; }

        [JsonProperty("CodigoResultado")]
        public string CodigoResultado { get; set; }

        [JsonProperty("DescripcionResultado")]
        public string DescripcionResultado { get; set; }

        [JsonProperty("Direccion")]
        public string Direccion { get; set; }

        [JsonProperty("Grupo")]
        public string Grupo { get; set; }

        [JsonProperty("Nombre")]
        public string Nombre { get; set; }

        [JsonProperty("TipoCliente")]
        public string TipoCliente { get; set; }
    }

    public class CheckClientNumberResponse
    {
        public Header Header { get; set; }

        public CheckClientNumberBody Body { get; set; }
    }
}
