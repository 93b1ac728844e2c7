/*
 * Contract for the payment flow's client number check: read or prefill the number, toggle submit,
 * handle keyboard, loading and error feedback, and navigate home, to help, to search, or on.
 */
using Data.models.Response.Supply.Retrive;
namespace QuavaTia.Droid.Modules.PublicZone.Payment.ValidateSupply
{
    public interface IValidateSupplyPaymentView
    {
        void NavigateToPublicHome();
        void NavigateToHelpClient();
        string GetClientNumber();
        void EnableSubmitButton();
        void DisableSubmitButton();
        /// <summary>
        /// Passes the checked supply's SupplyDetailBody to the payment screen.
        /// </summary>
        void NavigateToPublicPayment(SupplyDetailBody body);
        void HideKeyBoard();
        /// <summary>
        /// Prefills the client number field from outside the screen.
        /// </summary>
        void SetNumberClient(string numberClient);
        void ShowLoading();
        void HideLoading();
        void ShowNumberClientError();
        void HideNumberClientError();
        void OpenSearchClient();
        void HideExampleClientText();
        void ShowExampleClientText();
        void ShowSystemError();
        void ShowInternetError();
        void ShowInvalidData();
    }
}
