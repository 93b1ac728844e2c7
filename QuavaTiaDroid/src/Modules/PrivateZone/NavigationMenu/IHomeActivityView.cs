/*
 * Declares the five section switches of the home navigation menu, each taking no arguments.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.NavigationMenu
{
    public interface IHomeActivityView
    {
        void showConsumption();
        void showPayment();
        void showEmergency();
        void showContact();
        void showProfile();
    }
}
