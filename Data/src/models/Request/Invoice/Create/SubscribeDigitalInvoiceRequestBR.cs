/*
 * An empty class with no Header, no Body and no fields.
 */
namespace Data.models.Request.Invoice.Create
{
    public class SubscribeDigitalInvoiceRequestBR
    {
    }
}
