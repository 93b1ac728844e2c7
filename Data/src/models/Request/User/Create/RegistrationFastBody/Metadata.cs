/*
 * Holds the same two strings as User.Create.Metadata, kept separate for RegistrationFastBody.Body.
 */
namespace Data.models.Request.User.Create.RegistrationFastBody
{
    public class Metadata
    {
        public string language { get; set; }
        public string processChannel { get; set; }
    }
}
