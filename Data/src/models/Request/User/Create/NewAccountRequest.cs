/*
 * Pairs the common Header with a NewAccountBody payload.
 */
namespace Data.models.Request.User.Create
{
    public class NewAccountRequest
    {
        public Header Header { get; set; }
        public NewAccountBody Body { get; set; }
    }
}
