/*
 * Public home contract with one navigation per entry point: login, three register paths, reporting
 * and payment.
 */
namespace QuavaTia.Droid.Modules.PublicZone.PublicHome
{
    public interface IPublicHomeView
    {
        void NavigateToLogin();
        void NavigateToRegister();
        void NavigateToBusinessRegister();
        void NavigateToReport();
        void NavigateToPayment();
        void NavigateToPeopleRegister();
    }
}
