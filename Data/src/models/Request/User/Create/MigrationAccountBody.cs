/*
 * Has the same fields as NewAccountBodyUniqueId plus a token string. attributes and consents are
 * arrays of UserAttributes and UserConsents, and metadata uses User.Create.Metadata.
 */
namespace Data.models.Request.User.Create
{
    public class MigrationAccountBody
    {
        public string email { get; set; }
        public string password { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string phoneNumber { get; set; }
        public string countryCode { get; set; }
        public UserAttributes[] attributes { get; set; }
        public UserConsents[] consents { get; set; }
        public Metadata metadata { get; set; }
        public string token { get; set; }
    }
}
