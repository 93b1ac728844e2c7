/*
 * Carries a single verificationId string and nothing more.
 */
namespace Data.models.Response.User.Create
{
    public class SendOTPResponse
    {
        public string verificationId { get; set; }
    }
}
