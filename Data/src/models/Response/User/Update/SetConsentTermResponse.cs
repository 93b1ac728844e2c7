/*
 * Consent-term update reply: the Header plus a body of lowercase result, description,
 * customerType, termoTeldeTor and termo strings, matched to JSON by property name.
 */
using Newtonsoft.Json;

namespace Data.models.Response.User.Update
{
    public class SetConsentTermBody
    {
        public string result { get; set; }

        public string description { get; set; }

        public string customerType { get; set; }

        public string termoTeldeTor { get; set; }

        public string termo { get; set; }
    }

    public class SetConsentTermResponse
    {
        public Header Header { get; set; }

        public SetConsentTermBody Body { get; set; }
    }
}
