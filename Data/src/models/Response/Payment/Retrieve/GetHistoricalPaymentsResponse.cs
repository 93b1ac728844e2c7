/*
 * Pairs a Header with the historical-payments body.
 */
namespace Data.models.Response.Payment.Retrieve
{
    public class GetHistoricalPaymentsResponse
    {
        public Header Header { get; set; }
        public GetHistoricalPaymentsBody Body { get; set; }
    }
}
