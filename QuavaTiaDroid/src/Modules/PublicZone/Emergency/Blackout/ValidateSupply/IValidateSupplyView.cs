/*
 * Contract for a screen where a client number is entered and checked: it reads the number, toggles
 * submit, handles keyboard, loading and error feedback, and navigates home, to help, to search, or
 * onward.
 */
using Data.models.Response.Supply.Retrive;
namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.ValidateSupply
{
    public interface IValidateSupplyView
    {
        void NavigateToPublicHome();
        void NavigateToHelpClient();
        string GetClientNumber();
        void EnableSubmitButton();
        void DisableSubmitButton();
        /// <summary>
        /// Passes the SupplyDetailBody response model onward, so the next form starts from the
        /// checked supply.
        /// </summary>
        void NavigateToPublicForm(SupplyDetailBody body);
        void HideKeyBoard();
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
