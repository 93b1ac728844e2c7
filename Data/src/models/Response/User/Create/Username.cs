/*
 * Groups the email, phoneNumber and alphaNumeric strings of one account.
 */
namespace Data.models.Response.User.Create
{
    public class Username
    {
        public string email { get; set; }
        public string phoneNumber { get; set; }
        public string alphaNumeric { get; set; }
    }
}
