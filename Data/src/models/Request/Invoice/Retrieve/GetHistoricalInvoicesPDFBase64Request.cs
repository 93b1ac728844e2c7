/*
 * Declares no members, so an instance carries no data at all.
 */
namespace Data.models.Request.Invoice.Retrieve
{
    public class GetHistoricalInvoicesPDFBase64Request
    {
    }
}
