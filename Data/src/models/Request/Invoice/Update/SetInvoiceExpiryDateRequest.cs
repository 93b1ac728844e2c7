/*
 * Pairs Header with SetInvoiceExpiryDateBody, whose nested Body carries the change fields.
 */
namespace Data.models.Request.Invoice.Update
{
    public class SetInvoiceExpiryDateRequest
    {
        public Header Header { get; set; }
        public SetInvoiceExpiryDateBody Body { get; set; }
    }
}
