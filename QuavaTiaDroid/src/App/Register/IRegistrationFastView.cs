/*
 * Declares loading controls and three exits for a fast-registration screen: a second step, normal
 * registration and login.
 */
namespace QuavaTia.Droid.App.Register
{
    public interface IRegistrationFastView
    {
        void ShowLoading();

        void HideLoading();

        void NavigateToRegistrationFastTwo();

        void NavigateToNormalRegistration();

        void NavigateToLogin();
    }

}
