/*
 * Contract for the registration form: getters expose each entered field and the data protection
 * choice, most fields have show and hide error methods, password rules are marked met or unmet,
 * and the next button, loading and connection state are controlled.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterForm
{
    public interface IRegisterFragmentView
    {
        string GetFirstName();
        string GetSurname();
        string GetDocumentType();
        string GetDocumentNumber();
        string GetEmail();
        string GetCellphoneNumber();
        string GetPassword();
        string GetPasswordConfirmation();
        /// <summary>
        /// Returns the data protection choice as a bool rather than text.
        /// </summary>
        bool GetDataProtection();
        void ShowFirstNameError();
        void HideFirstNameError();
        void ShowSurnameError();
        void HideSurnameError();
        void HideDocumentNumberError();
        /// <summary>
        /// Document number errors are split by type, CE, CC, NUIP and NIT, and share one hide
        /// method.
        /// </summary>
        void ShowDocumentNumberCeError();
        void ShowDocumentNumberCcError();
        void ShowDocumentNumberNuipError();
        void ShowDocumentNumberNitError();
        void ShowEmailError();
        void HideEmailError();
        void ShowCellphoneError();
        void HideCellphoneError();
        /// <summary>
        /// showTextError decides whether error text appears; errorMessage carries the wording.
        /// </summary>
        void ShowPasswordError(bool showTextError, string errorMessage);
        void HidePasswordError();
        void ShowPasswordConfirmationError();
        void HidePasswordConfirmationError();
        void UpdateDocumentNumberHint();
        void EnableNextButton();
        void DisableNextButton();
        void ShowPasswordLengthSuccess();
        /// <summary>
        /// Each password rule pairs a success method with a failure method taking the same
        /// showTextError flag.
        /// </summary>
        void ShowPasswordLengthFailure(bool showTextError);
        void ShowPasswordUppercaseSuccess();
        void ShowPasswordUppercaseFailure(bool showTextError);
        void ShowPasswordLowercaseSuccess();
        void ShowPasswordLowercaseFailure(bool showTextError);
        void ShowPasswordNumberSuccess();
        void ShowPasswordNumberFailure(bool showTextError);
        void ShowPasswordSymbolSuccess();
        void ShowPasswordSymbolFailure(bool showTextError);
        bool HasConnection();
        /// <summary>
        /// Moves the registration flow to its next section.
        /// </summary>
        void NavigateToNextSection();
        void ShowNotConnectionError();
        /// <summary>
        /// Three request error cases: default, already registered and invalid request.
        /// </summary>
        void SowDefaultError();
        void SowRegisteredError();
        void SowInvalidaRequestError();
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void ShowProtectedDataBrowser();
    }
}
