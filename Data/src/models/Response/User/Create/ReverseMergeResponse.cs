/*
 * Holds an evvanixId together with the accessToken and oidcToken strings in one object.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Create
{
    public class ReverseMergeResponse
    {
        public string evvanixId { get; set; }
        public string accessToken { get; set; }
        public string oidcToken { get; set; }
    }
}
