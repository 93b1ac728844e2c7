/*
 * Pairs Header with RegistrationFastBody.Body, the List-based registration payload.
 */
namespace Data.models.Request.User.Create
{
    public class RegistrationFast
    {
        public Header Header { get; set; }
        public RegistrationFastBody.Body Body { get; set; }
    }
}
