/*
 * Password recovery host contract: shows the request step, the verification step given an email
 * and document number, or goes to session validation.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery
{
    public interface IPasswordRecoveryView
    {
        void ShowPasswordRecovery();
        void ShowPasswordRecoveryVerification(string email, string documentNumber);
        void NavigateToValidateSession();
    }
}
