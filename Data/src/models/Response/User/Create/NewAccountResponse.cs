/*
 * Pairs a Header with a NewAccountBoddy, which is exposed through the lower-case boddy property.
 */
namespace Data.models.Response.User.Create
{
    public class NewAccountResponse
    {
        public Header Header { get; set; }
        public NewAccountBoddy boddy { get; set; }
    }
}
