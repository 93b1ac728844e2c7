/*
 * Pairs Header with a CreateNewPaymentDateBody whose only field is the NumeroSuministro string.
 */
namespace Data.models.Request.Payment.Create
{
    public class CreateNewPaymentDateRequest
    {
        public Header Header { get; set; }
        public CreateNewPaymentDateBody Body { get; set; }
    }

    public class CreateNewPaymentDateBody
    {
        public string NumeroSuministro { get; set; }
    }
}
