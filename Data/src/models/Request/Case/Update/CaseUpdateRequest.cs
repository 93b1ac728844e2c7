/*
 * The envelope of a case update: the Header plus a CaseUpdateBody.
 */
namespace Data.models.Request.Case.Update
{
    public class CaseUpdateRequest
    {
        public Header Header { get; set; }
        public CaseUpdateBody Body { get; set; }
    }
}
