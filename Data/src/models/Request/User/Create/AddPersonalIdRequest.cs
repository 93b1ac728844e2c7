/*
 * Holds only an attributes array of UserAttributes, each a country with claims.
 */
namespace Data.models.Request.User.Create
{
    public class AddPersonalIdRequest
    {
        public UserAttributes[] attributes { get; set; }
    }
}
