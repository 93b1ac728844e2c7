/*
 * Checks two public-home paths that come before any log-in. Onboarding must load the consents from
 * the test backend into the static DataManager.UserConsents before the consents screen needs them.
 * Without network, the payment lookup must answer with the no-connection dialog.
 */
using System.Linq;
using Android.Host;
using Xunit;

namespace Tests
{
    public class PublicHomeTests
    {
        [Fact]
        public void PublicHomeLoadsTheConsentsFromTheBackend()
        {
            using (var app = new AppHarness())
            {
                // The static field is cleared first, so a value found after onboarding comes from
                // this run's load.
                Common.functions.DataManager.UserConsents = null;
                var terms = app.Store.Consents.First(c => c.Title.Contains("Terms"));
                // Changing the stored Terms text lets the web view show that its content came from
                // the backend.
                terms.Description = "<p>Condiciones de uso servidas por el backend de pruebas.</p>";
                AppHarness.PassOnboarding();
                // The consents screen waits for them without end, so they must be there first.
                Assert.NotNull(Common.functions.DataManager.UserConsents);

                Device.Click("btn_business");
                Device.Click("btn_register");
                Device.WaitIdle();
                Device.Click("termsAndConditionButton");
                Device.WaitIdle();

                Assert.Equal("ConsentsActivity", Device.CurrentActivity);
                Assert.Contains("Condiciones de uso servidas por el backend de pruebas.", Device.GetView("webView").Text);
            }
        }

        [Fact]
        public void WithoutNetworkThePublicServicesSayThereIsNoConnection()
        {
            using (new AppHarness())
            {
                // Network is turned off before onboarding, so the lookup below runs without a
                // connection.
                Device.Network = false;
                AppHarness.PassOnboarding();

                Device.Click("linear_payment");
                Device.WaitIdle();
                Device.Type("supply_number_client_edit", "30012342");
                Device.Click("validate_supply_payment_next_button");
                Device.WaitIdle();

                var screen = Device.GetScreen();
                // Exactly one dialog opens: the generic one, with the no-connection message.
                Assert.Single(screen.Dialogs);
                Assert.Equal("No tienes conexión a internet. Revisa tu conexión e inténtalo de nuevo.",
                    screen.Find("dialog_generic_textview_message").Text);
            }
        }
    }
}
