/*
 * Pairs the common Header with a GetHistoricalInvoicesBody that holds a supply and a date range.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetHistoricalInvoicesRequest
    {
        public Header Header { get; set; }
        public GetHistoricalInvoicesBody Body { get; set; }
    }
}
