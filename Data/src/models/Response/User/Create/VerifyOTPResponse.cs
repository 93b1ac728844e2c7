/*
 * Carries a single boolean, success, and no other state.
 */
namespace Data.models.Response.User.Create
{
    public class VerifyOTPResponse
    {
        public bool success { get; set; }
    }
}
