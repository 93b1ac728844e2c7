/*
 * Contract update reply: the Header plus a body holding only result and description strings,
 * matched by property name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class SetContractResponse
    {
        public Header Header { get; set; }

        public SetContractResponseBody Body { get; set; }
    }

    public class SetContractResponseBody
    {
        public string result { get; set; }

        public string description { get; set; }
    }
}
