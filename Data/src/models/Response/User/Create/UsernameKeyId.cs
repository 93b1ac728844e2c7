/*
 * Repeats the Username fields and adds a keyId string. The two types share no base class.
 */
namespace Data.models.Response.User.Create
{
    public class UsernameKeyId
    {
        public string email { get; set; }
        public string phoneNumber { get; set; }
        public string alphaNumeric { get; set; }
        public string keyId { get; set; }
    }
}
