/*
 * Contract for the password recovery form: it reads and prefills document type and number,
 * including extra values, checks connectivity, shows loading and errors, and navigates to
 * validation with an email and document number.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordForm
{
    public interface IRecoveryPasswordFormView
    {
        void EnableNextButton();
        void DisableNextButton();
        void UpdateDocumentNumberHint();
        void HideDocumentNumberError();
        string GetDocumentNumber();
        string GetDocumentType();
        string GetDocumentNumberExtra();
        string GetDocumentTypeExtra();
        void ShowDefaultDocumentNumber(string documentNumber);
        void ShowDefaultDocumentType(string documentType);
        bool HasConnection();
        /// <summary>
        /// One error method per document type, CE, CC, NUIP and NIT, all cleared by the single hide
        /// method.
        /// </summary>
        void ShowDocumentNumberCeError();
        void ShowDocumentNumberCcError();
        void ShowDocumentNumberNuipError();
        void ShowDocumentNumberNitError();
        void NavigateToPasswordRecoveryValidation(string email, string documentNumber);
        void ShowLoadingDialog();
        void HideLoadingDialog();
        void ShowNotConnectionError();
        void ShowDefaultError();
        void ShowInvalidData();
        /// <summary>
        /// Writes the document number back in its whitespace-free form.
        /// </summary>
        void SetDocumentNumberWithoutWhiteSpace(string documentNumberFormat);
    }
}
