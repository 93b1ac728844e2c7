/*
 * Register host contract: moves to verification with a RegisterModel, to session validation, or to
 * password recovery with a document type and number.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register
{
    public interface IRegisterActivityView
    {
        void NavigateToRegisterValidation(RegisterModel registerModel);
        void NavigateToValidateSession();
        void NavigateToPasswordRecovery(string documentType, string documentNumber);
    }
}
