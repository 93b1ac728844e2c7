/*
 * Declares the payment result screen: success with a message, failure, supply text and loading.
 * GetSuccessText returns a string built from a client number.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentResponse
{
    public interface IPaymentResult
    {
        void ShowSuccessResult(string message);

        void ShowFailResult();

        string GetSuccessText(string clientNumber);

        void SetSupplyContent(string numberSupply, string addressSupply);

        void ShowLoadingDialog();

        void HideLoadingDialog();
    }
}
