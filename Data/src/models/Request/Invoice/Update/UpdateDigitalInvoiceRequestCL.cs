/*
 * Declares no members; unlike UpdateDigitalInvoiceRequest, it has no Header or Body.
 */
namespace Data.models.Request.Invoice.Update
{
    public class UpdateDigitalInvoiceRequestCL
    {
    }
}
