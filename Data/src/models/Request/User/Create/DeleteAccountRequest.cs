/*
 * Holds only a Metadata with language and processChannel, with no account fields.
 */
namespace Data.models.Request.User.Create
{
    public class DeleteAccountRequest
    {
        public Metadata metadata { get; set; }
    }
}
