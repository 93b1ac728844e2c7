/*
 * An envelope that pairs the shared Header with an AgreementDocumentRetrieveBody.
 */
namespace Data.models.Request.Agreement.Retrieve
{
    public class AgreementRetrieveRequest
    {
        public Header Header { get; set; }
        public AgreementDocumentRetrieveBody Body { get; set; }
    }
}
