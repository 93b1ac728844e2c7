/*
 * Declares the session check screen: loading, connection and retry errors, then home or closing
 * the session.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.ValidateSession
{
    public interface IValidateSessionView
    {
        void ShowLoading();

        void ShowNotConnection();

        void ShowRetryError();

        void NavigateToHome();

        void CloseSession();
    }
}
