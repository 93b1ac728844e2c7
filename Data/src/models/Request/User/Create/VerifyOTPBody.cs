/*
 * Pairs a verificationId with the code string that is checked against it.
 */
namespace Data.models.Request.User.Create
{
    public class VerifyOTPBody
    {
        public string verificationId { get; set; }
        public string code { get; set; }
    }
}
