/*
 * Payment outcome screen contract: shows a success message or a failure, loading feedback and
 * supply details; GetSuccessText returns success wording for a client number.
 */
namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentResponse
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
