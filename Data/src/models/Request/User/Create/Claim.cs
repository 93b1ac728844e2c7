/*
 * One name and value pair inside a UserAttributes.claims array; both are strings.
 */
namespace Data.models.Request.User.Create
{
    public class Claim
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
