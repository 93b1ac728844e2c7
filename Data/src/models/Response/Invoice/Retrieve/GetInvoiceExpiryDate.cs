/*
 * Pairs the shared Header with a body holding the result pair and FechaVencimiento, a date that is
 * kept as a string and never parsed here.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetInvoiceExpiryDateResponse
    {
        public GetInvoiceExpiryDateBody Body { get; set; }
        public Header Header { get; set; }
    }

    public class GetInvoiceExpiryDateBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string FechaVencimiento { get; set; }
    }
}
