/*
 * Contract for the step that sets a new password: it reads document number, code, password,
 * confirmation and email, marks each password rule (length, uppercase, lowercase, number, symbol)
 * as met or unmet, and shows field, connection and request errors before reporting success.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordValidation
{
    public interface PIasswordRecoveryValidationView
    {
        string GetDocumentNumber();
        string GetVerificationCode();
        string GetPassword();
        string GetPasswordConfirmation();
        string GetUserEmail();
        void EnableNextButton();
        void DisableNextButton();
        /// <summary>
        /// showTextError decides whether error text appears; errorMessage carries the wording to
        /// show.
        /// </summary>
        void ShowPasswordError(bool showTextError, string errorMessage);
        void HidePasswordError();
        void ShowPasswordLengthSuccess();
        /// <summary>
        /// Each rule pairs a success method with a failure method taking the same showTextError
        /// flag.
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
        void ShowConnectionError();
        void ShowDefaultError();
        void ShowInvalidData();
        /// <summary>
        /// Two instruction variants, with and without the user's email.
        /// </summary>
        void ShowInstructionWithoutEmail();
        void ShowInstructionWithEmail();
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void HidePasswordConfirmationError();
        void ShowPasswordConfirmationError();
        void HideCodeError();
        void ShowCodeError();

        /// <summary>
        /// Called once the new password has been accepted.
        /// </summary>
        void UpdateUserSuccess();
    }
}
