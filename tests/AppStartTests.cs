using Android.Host;
using Xunit;

namespace Tests
{
    public class AppStartTests
    {
        [Fact]
        public void FreshDeviceOpensOnTheOnboarding()
        {
            using (new AppHarness())
            {
                var screen = Device.GetScreen();

                Assert.Empty(Device.Crashes);
                Assert.Equal("OnboardingActivity", screen.Activity.Type);
                Assert.Empty(screen.Dialogs);
                Assert.Equal("page 1", screen.Find("containerViewPager").Selected);
                Assert.Equal("Siguiente", screen.Find("btnOnboardingStart").Text);
            }
        }
    }
}
