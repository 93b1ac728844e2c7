/*
 * Carries Nfactura and CuentaContrato as the body of GetExpressInvoiceRequest.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetExpressInvoiceBody
    {
        public string Nfactura { get; set; }
        public string CuentaContrato { get; set; }
    }
}
