/*
 * Declares four navigation choices (login, session validation, public home, onboarding) plus an
 * app-update alert.
 */
namespace QuavaTia.Droid.Modules.Main
{
    public interface IMainActivityView
    {
        void navigateToLogin();

        void navigateToValidateSession();

        void navigateToPublicHome();

        void navigateToOnBoarding();

        void showAlertUpdateApp();
    }
}
