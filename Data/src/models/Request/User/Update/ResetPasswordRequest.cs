/*
 * Names the account by username and usernameType, gives the new password, and carries the
 * verificationId and code pair with Metadata.
 */
using Data.models.Request.User.Create;

namespace Data.models.Request.User.Update
{
    public class ResetPasswordRequest
    {
        public string username { get; set; }
        public string usernameType { get; set; }
        public string newPassword { get; set; }
        public string verificationId { get; set; }
        public string code { get; set; }
        public Metadata metadata { get; set; }
    }
}
