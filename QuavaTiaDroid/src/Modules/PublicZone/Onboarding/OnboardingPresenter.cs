using QuavaTia.Droid.Modules.Core;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PublicZone.Onboarding
{
    /// <summary>
    /// Ends the introduction: it is shown once, until the user starts the app from it.
    /// </summary>
    public class OnboardingPresenter : BasePresenter
    {
        /// <summary>
        /// The Preferences key MainPresenter reads; true sends later launches without a session to
        /// the public home.
        /// </summary>
        private const string KEY_ONBOARDING = "flagOnboarding";

        private IOnboargingView view;

        public OnboardingPresenter(IOnboargingView onboardingView)
        {
            view = onboardingView;
        }

        public void OnClickedStartButton()
        {
            Preferences.Set(KEY_ONBOARDING, true);
            view?.NavigateToPublicHome();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}
