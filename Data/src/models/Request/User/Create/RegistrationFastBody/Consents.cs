/*
 * Has the same fields as UserConsents. given is a bool, so an unset consent stays false.
 */
namespace Data.models.Request.User.Create.RegistrationFastBody
{
    public class Consents
    {
        public string id { get; set; }
        public string group { get; set; }
        public string language { get; set; }
        public bool given { get; set; }
        public string channel { get; set; }
    }
}
