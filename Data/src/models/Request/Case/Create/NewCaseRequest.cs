/*
 * The request envelope: the common Header plus a NewCaseBody as its Body.
 */
namespace Data.models.Request.Case.Create
{
    public class NewCaseRequest
    {
        public Header Header { get; set; }
        public NewCaseBody Body { get; set; }
    }
}
