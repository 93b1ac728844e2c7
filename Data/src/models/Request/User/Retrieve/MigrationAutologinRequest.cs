/*
 * Carries only a token and a channel for the autologin request.
 */
namespace Data.models.Request.User.Retrieve
{
    public class MigrationAutologinRequest
    {
        public string token { get; set; }
        public string channel { get; set; }
    }
}
