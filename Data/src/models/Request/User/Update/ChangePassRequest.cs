/*
 * Body holding a new password plus Metadata from the User.Create namespace.
 */
using Data.models.Request.User.Create;

namespace Data.models.Request.User.Update
{
    public class ChangePassRequest
    {
        public string newPassword { get; set; }
        public Metadata metadata { get; set; }
    }
}
