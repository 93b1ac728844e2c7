/*
 * Pairs the Header with a CreatePaymentReceiptRequestBodyFaro as its Body.
 */
namespace Data.models.Request.Debt.Create
{
    public class CreatePaymentReceiptRequestFaro
    {
        public Header Header { get; set; }
        public CreatePaymentReceiptRequestBodyFaro Body { get; set; }
    }
}
