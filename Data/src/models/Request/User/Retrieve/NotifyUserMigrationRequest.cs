/*
 * Pairs a token with the Metadata type from the User.Create request namespace.
 */
using Data.models.Request.User.Create;

namespace Data.models.Request.User.Retrieve
{
    public class NotifyUserMigrationRequest
    {
        public string token { get; set; }
        public Metadata metadata { get; set; }
    }
}
