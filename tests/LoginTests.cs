using Android.Host;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void TheSeededUserLogsInWithEmailOrPhoneAndReachesThePrivateHome()
        {
            foreach (var user in new[] { "ana.gomez@correo.test", "3001234567" })
            {
                using (new AppHarness())
                {
                    AppHarness.LogIn(user);

                    Assert.Equal("HomeActivity", Device.CurrentActivity);
                    Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
                }
            }
        }
    }
}
