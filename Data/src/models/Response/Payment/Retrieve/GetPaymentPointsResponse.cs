/*
 * Pairs a Header with the payment-points body.
 */
namespace Data.models.Response.Payment.Retrieve
{
    public class GetPaymentPointsResponse
    {
        public GetPaymentPointsBody Body { get; set; }
        public Header Header { get; set; }
    }
}
