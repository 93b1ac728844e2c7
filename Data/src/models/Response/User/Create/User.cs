/*
 * Describes one account: a Username set, legacyChannel, an isEvvanixId flag, PersonalId entries
 * and the names of legacy social providers.
 */
namespace Data.models.Response.User.Create
{
    public class User
    {
        public Username usernames { get; set; }
        public string legacyChannel { get; set; }
        public bool isEvvanixId { get; set; }
        public PersonalId[] personalIds { get; set; }
        public string[] legacySocialProviders { get; set; }
    }
}
