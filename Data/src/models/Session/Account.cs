/*
 * Plain credential holder with username, password and legacyChannel strings.
 */
namespace Data.models.Session
{
    public class Account
    {
        public string username { get; set; }
        public string password { get; set; }
        public string legacyChannel { get; set; }
    }
}
