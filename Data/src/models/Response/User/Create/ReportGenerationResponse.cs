/*
 * Pairs a Header with a ReportGenerationBody that carries the result and pdfReport.
 */
namespace Data.models.Response.User.Create
{
    public class ReportGenerationResponse
    {
        public Header Header { get; set; }
        public ReportGenerationBody Body { get; set; }
    }
}
