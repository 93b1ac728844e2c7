/*
 * Holds a result code, its description and an OTP string in one object.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Create
{
    public class NewAccountBoddy
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string OTP { get; set; }
    }
}
