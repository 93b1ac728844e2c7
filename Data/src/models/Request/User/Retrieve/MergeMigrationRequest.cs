/*
 * Request body with a token, the legacy account's username, password and channel, and the current
 * channel.
 */
namespace Data.models.Request.User.Retrieve
{
    public class MergeMigrationRequest
    {
        public string token { get; set; }
        public string legacyUsername { get; set; }
        public string legacyPassword { get; set; }
        public string legacyChannel { get; set; }
        public string channel { get; set; }
    }
}
