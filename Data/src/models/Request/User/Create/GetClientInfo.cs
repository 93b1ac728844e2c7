/*
 * Pairs Header with GetClientInfoBody.Body; RegistrationFastBody declares another Body class.
 */
namespace Data.models.Request.User.Create
{
    public class GetClientInfo
    {
        public Header Header { get; set; }
        public GetClientInfoBody.Body Body { get; set; }
    }
}
