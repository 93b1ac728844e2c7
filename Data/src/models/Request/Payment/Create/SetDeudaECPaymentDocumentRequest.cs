/*
 * Declares no members, so instances hold nothing to send.
 */
namespace Data.models.Request.Payment.Create
{
    public class SetDeudaECPaymentDocumentRequest
    {
    }
}
