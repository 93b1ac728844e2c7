/*
 * Models the reply to setting an invoice expiry date, which is a Header plus a body carrying only
 * the result code and description strings.
 */
namespace Data.models.Response.Invoice.Update
{
    public class SetInvoiceExpiryDateBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }

    public class SetInvoiceExpiryDateResponse
    {
        public SetInvoiceExpiryDateBody Body { get; set; }
        public Header Header { get; set; }
    }
}
