/*
 * Pairs the shared Header with a body holding the result pair and a single DocBase64 string, which
 * is kept as text with no decoding here.
 */
using Data.MVP.ViewModels;

namespace Data.models.Response.Invoice.Retrieve
{
    public class GetHistoricalInvoicesPDFBase64Response
    {
        public Header Header { get; set; }
        public GetHistoricalInvoicesPDFBase64Body Body { get; set; }
    }

    public class GetHistoricalInvoicesPDFBase64Body
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string DocBase64 { get; set; }
    }
}
