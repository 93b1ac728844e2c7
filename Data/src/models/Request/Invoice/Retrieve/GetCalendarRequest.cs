/*
 * Pairs the common Header with a GetCalendarRequestBody.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetCalendarRequest
    {
        public Header Header { get; set; }
        public GetCalendarRequestBody Body { get; set; }
    }
}
