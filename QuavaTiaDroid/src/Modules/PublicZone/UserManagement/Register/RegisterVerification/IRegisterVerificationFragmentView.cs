/*
 * Contract for the registration code check: reads code, document number and email, toggles the
 * finish button, shows connection, request and code errors with loading feedback, and reports
 * success.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterVerification
{
    public interface IRegisterVerificationFragmentView
    {
        void ShowLoadingDialog();
        void HideLoadingDialog();
        bool HasConnection();
        string GetVerificationCode();
        string GetDocumentNumber();
        string GetEmail();
        void EnableFinishButton();
        void DisableFinishButton();
        void ShowConnectionError();
        void ShowDefaultError();
        void ShowInvalidData();
        void ShowCodeError();
        void HideCodeError();
        void VerificationSuccess();
    }
}
