/*
 * Pairs Header with GetInvoiceExpiryDateBody, whose own Body nests the supply number.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetInvoiceExpiryDateRequest
    {
        public Header Header { get; set; }
        public GetInvoiceExpiryDateBody Body { get; set; }
    }
}
