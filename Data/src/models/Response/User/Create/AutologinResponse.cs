/*
 * Holds two token strings, accessToken and oidcToken, with public setters.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Create
{
    public class AutologinResponse
    {
        public string accessToken { get; set; }
        public string oidcToken { get; set; }
    }
}
