/*
 * Pairs a Header with the payment-profile body.
 */
namespace Data.models.Response.Payment.Retrieve
{
    public class GetPaymentProfileResponse
    {
        public Header Header { get; set; }
        public GetPaymentProfileBody Body { get; set; }
    }
}
