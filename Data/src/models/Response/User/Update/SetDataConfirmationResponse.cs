/*
 * Data-confirmation reply: the Header plus a body with result, description and customerType
 * strings, bound to JSON by property name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class SetDataConfirmationBody
    {

        public string result { get; set; }

        public string description { get; set; }

        public string customerType { get; set; }
    }

    public class SetDataConfirmationResponse
    {
        public Header Header { get; set; }

        public SetDataConfirmationBody Body { get; set; }
    }
}
