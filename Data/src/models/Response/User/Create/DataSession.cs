/*
 * Holds session token data in snake_case string properties: refresh, access and id tokens, token
 * type, scope and expires_in. Here expires_in is kept as text, not as a number.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Create
{
    public class DataSession
    {
        public string refresh_token { get; set; }
        public string token_type { get; set; }
        public string access_token { get; set; }
        public string scope { get; set; }
        public string id_token { get; set; }
        public string expires_in { get; set; }
    }
}
