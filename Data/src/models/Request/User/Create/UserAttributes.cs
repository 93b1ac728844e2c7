/*
 * A country string with a Claim array, the array form of RegistrationFastBody.Attributes.
 */
namespace Data.models.Request.User.Create
{
    public class UserAttributes
    {
        public string country { get; set; }
        public Claim[] claims { get; set; }
    }
}
