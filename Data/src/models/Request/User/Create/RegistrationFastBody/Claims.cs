/*
 * One name and value string pair, the same shape as User.Create.Claim.
 */
namespace Data.models.Request.User.Create.RegistrationFastBody
{
    public class Claims
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
