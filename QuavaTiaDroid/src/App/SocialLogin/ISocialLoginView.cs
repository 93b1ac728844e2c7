/*
 * Declares the two actions a social-login screen provides: a dismissible message and navigation to
 * main.
 */
namespace QuavaTia.Droid.App.SocialLogin
{
    public interface ISocialLoginView
    {
        void ShowDismissibleDialog(string message);

        void NavigateToMainActivity();
    }
}
