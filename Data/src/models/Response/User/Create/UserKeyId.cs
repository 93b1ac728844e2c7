/*
 * Has the same fields as User, except that usernames is a UsernameKeyId, which adds a keyId string
 * to the email, phone and alphanumeric names.
 */
namespace Data.models.Response.User.Create
{
    public class UserKeyId
    {
        public UsernameKeyId usernames { get; set; }
        public string legacyChannel { get; set; }
        public bool isEvvanixId { get; set; }
        public PersonalId[] personalIds { get; set; }
        public string[] legacySocialProviders { get; set; }
    }
}
