/*
 * Declares what a login screen must offer: loading and button state and style, dialogs and errors,
 * navigation targets, the entered credentials, and biometric flags and prompts. Two members are
 * asynchronous in signature. ShowBiometricActivationAlert returns a Task and
 * GetShouldAskForBiometricActivation returns a Task<bool>, so callers await those two.
 */
using System.Threading.Tasks;

namespace QuavaTia.Droid.App.Login
{
    public interface ILoginView
    {
        void ShowLoading();

        void HideLoading();

        void DisableLoginButton();

        void EnableLoginButton();

        /// <summary>
        /// A synchronous bool check, unlike the awaited GetShouldAskForBiometricActivation below.
        /// </summary>
        bool CheckIfHasBiometricAuthActive();

        void ShowDismissibleDialog(string message);

        void ShowErrorMessage(string message);

        void NavigateToMainActivity();

        void NavigateToCompletionActivity();

        void NavigateToCompletionConsentActivity();

        void DisablePasswordRecoveryButton();

        void NavigateToPasswordRecoveryActivity();

        void EnablePasswordRecoveryButton();

        void SetUserName(string username);

        void SetPassword(string password);

        void SetDisableLoginButtonStyle();

        void SetEnableLoginButtonStyle();

        Task ShowBiometricActivationAlert();

        string GetPassword();

        string GetUserName();

        void HideKeyBoard();

        void SetHasBiometricAuthInPreferences(bool hasData);

        Task<bool> GetShouldAskForBiometricActivation();

        void SetBiometricAuthenticationActive(bool isActive);

        void ShowSSLExceptionActivity();
    }
}
