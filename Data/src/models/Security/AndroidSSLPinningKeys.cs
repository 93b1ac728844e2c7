/*
 * Models the pinning JSON, a domainList whose entries each give a domain, its key strings and an
 * exclude flag, in two forms built by the static FromJson methods. SSLPinningKeysAND is a plain
 * object with settable lists. SSLPinningKeys and its nested DomainList are Realm objects, so their
 * lists are getter-only and pre-created, and the deserializer fills them. SSLException is a bare
 * exception type carrying a message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PropertyChanged;
using Realms;

namespace Data.models.Security {
    public class SSLPinningKeysAND {
        // This class used to bring the Json file for de Android ISSLPinningValidator <model/> 
        [JsonProperty("domainList")]
        public IList<DomainItem> DomainList { get; set; }

        /// <summary>
        /// Malformed JSON makes Newtonsoft.Json throw rather than return a partly filled object.
        /// </summary>
        public static SSLPinningKeysAND FromJson(string json) => JsonConvert.DeserializeObject<SSLPinningKeysAND>(json);
        public class DomainItem {
            [JsonProperty("domain")]
            public string Domain { get; set; }

            [JsonProperty("keys")]
            public IList<string> Keys { get; set; }

            [JsonProperty("exclude")]
            public bool Exclude { get; set; }
        }
    }
    public class SSLPinningKeys : RealmObject
    {
        // This class used to bring the Json file for de iOS ISSLPinningValidator <model/> 
        [JsonProperty("domainList")]
        public IList<DomainList> Domains { get; } = new List<DomainList>();

        public static SSLPinningKeys FromJson(string json) => JsonConvert.DeserializeObject<SSLPinningKeys>(json);

        public class DomainList : RealmObject
        {
            [JsonProperty("domain")]
            [DoNotNotify]
            public string Domain { get; set; }

            [JsonProperty("keys")]
            public IList<string> Keys { get; } = new List<string>();

            [JsonProperty("exclude")]
            [DoNotNotify]
            public bool Exclude { get; set; }
        }
    }

     public class SSLException : System.Exception
     {
         public SSLException(string message) : base(message) {}
     }
}
