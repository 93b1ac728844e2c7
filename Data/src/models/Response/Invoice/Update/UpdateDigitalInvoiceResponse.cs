/*
 * Models the digital-invoice update reply, which is a Header plus a body carrying only the result
 * code and description strings.
 */
namespace Data.models.Response.Invoice.Update
{
    public class UpdateDigitalInvoiceBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }

    public class UpdateDigitalInvoiceResponse
    {
        public UpdateDigitalInvoiceBody Body { get; set; }
        public Header Header { get; set; }
    }
}
