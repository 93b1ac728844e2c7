/*
 * Onboarding screen contract whose only action is leaving for public home.
 */
namespace QuavaTia.Droid.Modules.PublicZone.Onboarding
{
    public interface IOnboargingView
    {
        void NavigateToPublicHome();
    }
}
