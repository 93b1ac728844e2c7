/*
 * Models a client profile reply: a Header plus a body with a result code, its description and the
 * client's primary and secondary emails and phones.
 */
using System;

namespace Data.models.Response.SearchClient.GetClientProfile
{
    public class GetClientProfileBody
    {
        public String CodigoResultado { get; set; }
        public String DescripcionResultado { get; set; }
        /// <summary>
        /// Each contact value is paired with a _cript variant; both are plain strings, and nothing
        /// here links or converts one to the other.
        /// </summary>
        public String Email { get; set; }
        public String Email_cript { get; set; }
        public String EmailSecundario { get; set; }
        public String EmailSecundario_cript { get; set; }
        public String TelefonoPrincipal { get; set; }
        public String TelefonoPrincipal_cript { get; set; }
        public String TelefonoSecundario { get; set; }
        public String TelefonoSecundario_cript { get; set; }
    }

    public class GetClientProfileResponse
    {
        public Header Header { get; set; }
        public GetClientProfileBody Body { get; set; }
    }
}
