/*
 * Checks the app's first start: a fresh harness opens on the onboarding pager at page 1, three
 * taps on the start button reach the public home, and after a device restart the app opens on the
 * public home directly, with no crash recorded.
 */
using Android.Host;
using Xunit;

namespace Tests
{
    public class AppStartTests
    {
        [Fact]
        public void OnboardingLeadsToThePublicHomeWhichLaterStartsOpenDirectly()
        {
            using (new AppHarness())
            {
                var screen = Device.GetScreen();
                Assert.Equal("OnboardingActivity", screen.Activity.Type);
                Assert.Equal("page 1", screen.Find("containerViewPager").Selected);

                // The first two clicks go in without a wait, and the single wait afterwards lets
                // the pager settle on its third page, where the button reads "Comenzar".
                Device.Click("btnOnboardingStart");
                Device.Click("btnOnboardingStart");
                Device.WaitIdle();
                Assert.Equal("Comenzar", Device.GetView("btnOnboardingStart").Text);
                Device.Click("btnOnboardingStart");
                Device.WaitIdle();
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);

                // Restarting keeps the device's stored data, so landing on the public home again
                // shows that onboarding is not repeated.
                Device.Restart();
                Device.WaitIdle();
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);
                Assert.Equal("Iniciar sesión", Device.GetView("btn_login").Text);
                Assert.Empty(Device.Crashes);
            }
        }
    }
}
