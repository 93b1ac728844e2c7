/*
 * Immobile update reply: the Header plus a body with result, description and customerType strings,
 * bound to JSON by property name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class SetImmobileBody
    {
            
        public string result { get; set; }

        public string description { get; set; }

        public string customerType { get; set; }
    }

    public class SetImmobileResponse
    {
        public Header Header { get; set; }

        public SetImmobileBody Body { get; set; }
    }
}
