/*
 * Contact update reply: the Header plus a body of result, description and customerType strings,
 * matched to JSON keys by property name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class SetContactBody
    {
            
        public string result { get; set; }

        public string description { get; set; }

        public string customerType { get; set; }
    }

    public class SetContactResponse
    {
        public Header Header { get; set; }

        public SetContactBody Body { get; set; }
    }
}
