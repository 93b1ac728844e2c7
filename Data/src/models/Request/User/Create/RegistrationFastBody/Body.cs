/*
 * Registration payload that uses Lists and this namespace's own Attributes, Consents and Metadata
 * types instead of the arrays and User.Create types in NewAccountBodyUniqueId. Its scalar fields
 * match that type's.
 */
using System.Collections.Generic;

namespace Data.models.Request.User.Create.RegistrationFastBody
{
    public class Body
    {
        public string email { get; set; }
        public string password { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string countryCode { get; set; }
        public string phoneNumber { get; set; }
        public List<Attributes> attributes { get; set; }
        public List<Consents> consents { get; set; }
        public Metadata metadata { get; set; }
    }
}
