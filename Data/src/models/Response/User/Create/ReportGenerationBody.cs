/*
 * Holds a result, its description, a customer type and a pdfReport value, all as strings.
 */
namespace Data.models.Response.User.Create
{
    public class ReportGenerationBody
    {
        public string result { get; set; }
        public string description { get; set; }
        public string customerType { get; set; }
        public string pdfReport { get; set; }
    }
}
