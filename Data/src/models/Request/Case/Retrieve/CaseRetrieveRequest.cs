/*
 * Wraps a CaseRetrieveBody under Body, next to the common Header.
 */
namespace Data.models.Request.Case.Retrieve
{
    public class CaseRetrieveRequest
    {
        public Header Header { get; set; }
        public CaseRetrieveBody Body { get; set; }
    }
}
