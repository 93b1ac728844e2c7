/*
 * Legacy account credentials and channel plus the current channel; unlike MergeMigrationRequest,
 * it has no token.
 */
namespace Data.models.Request.User.Retrieve
{
    public class MergeRequest
    {
        public string legacyUsername { get; set; }
        public string legacyPassword { get; set; }
        public string legacyChannel { get; set; }
        public string channel { get; set; }
    }
}
