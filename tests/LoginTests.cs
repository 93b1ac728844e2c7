/*
 * End-to-end tests of the app's log-in flows, each building a fresh AppHarness (clean device,
 * reset app statics, a new backend on a loopback port) and disposing it, so no session or stored
 * data carries from one test to the next. A test drives screens by view id through Device, waits
 * for idle after each step that talks to the backend, then checks the current activity, a shown
 * text and, where a flow writes to the backend, its Store. Social log-ins get a code from the
 * backend's /oauth2/authorize, which the app then trades at /oauth2/token with the
 * authorization_code grant.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Android.Host;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        /// <summary>
        /// The app shows this same message for a wrong password (invalid_grant) and for a failing
        /// token endpoint, so both tests check this text.
        /// </summary>
        const string InvalidData = "Los datos ingresados no son correctos. Revísalos e inténtalo de nuevo.";

        [Fact]
        public void TheSeededUserLogsInWithEmailOrPhoneAndReachesThePrivateHome()
        {
            // Each login name gets its own harness, because a log-in leaves the app on the private
            // home, and the next name has to start from onboarding.
            foreach (var user in new[] { "ana.gomez@correo.test", "3001234567" })
            {
                using (new AppHarness())
                {
                    // Uses the default password and says No to the fingerprint offer if it
                    // appears.
                    AppHarness.LogIn(user);

                    Assert.Equal("HomeActivity", Device.CurrentActivity);
                    // The greeting carries the first name, so it shows the session belongs to the
                    // seeded user, not just that some home screen opened.
                    Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
                }
            }
        }

        [Fact]
        public void AfterAcceptingTheFingerprintOfferTheFingerprintLogsInAgain()
        {
            using (new AppHarness())
            {
                AppHarness.PassOnboarding();
                Device.Click("btn_login");
                // EnterCredentials is used instead of LogInHere, which would deny the fingerprint
                // offer; here the offer has to stay open so the next click can accept it.
                EnterCredentials("ana.gomez@correo.test", "Clave2024*");
                Device.Click("btnLoginDialogMessageAccept");
                Device.WaitIdle();
                // After logging out, btn_login leads to the stored fingerprint log-in instead of
                // the password screen.
                LogOut();

                Device.Click("btn_login");
                Device.WaitIdle();
                // A failed fingerprint leaves the app on LoginActivity; Back returns to btn_login
                // so the second try starts the same way.
                Device.AnswerFingerprint(false);
                Device.WaitIdle();
                Assert.Equal("LoginActivity", Device.CurrentActivity);

                Device.Back();
                Device.Click("btn_login");
                Device.WaitIdle();
                Device.AnswerFingerprint(true);
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void GoogleLogsInWithTheCodeOfTheSignInPagesRedirect()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                Device.Click("btn_login");
                Device.Click("btnLoginGoogle");
                // The web view opens the replacement's sign-in page and follows its redirect with the code.
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
                // The redirect back to the app, with the code in it, is taken and never requested over http.
                Assert.DoesNotContain(Device.WebPages, page => page.StartsWith("http://app-redirect.example"));
            }
        }

        [Fact]
        public void FacebookOpensTheBrowserAndItsDeepLinkLogsIn()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                Device.Click("btn_login");
                Device.Click("btnLoginFacebook");
                Device.WaitIdle();

                // The last external intent is the browser launch; its text holds the authorize
                // URL, cut from the backend URL up to the next space.
                string intent = Device.ExternalIntents.Last();
                string page = intent.Substring(intent.IndexOf(app.Backend.Url)).Split(' ')[0];
                Assert.Contains("fidp=facebook", page);
                // SignIn reads the redirect without following it; its Location is redirect_uri
                // plus code=..., so the part after "code=" is the code. If no user is linked to
                // the provider, Authorize redirects with error=access_denied, Split gives one
                // part, and [1] throws.
                string code = SignIn(page).Split("code=")[1];
                // The code comes back through the app's deep link, as a browser would return it.
                // The token endpoint removes a code when it is used, so each code works only once.
                Device.OpenLink("enelco://login?code=" + code);
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void ALegacyUserCompletesTheProfileAndIsMigrated()
        {
            using (var app = new AppHarness())
            {
                // This legacy name is not a user, so the password grant fails with invalid_grant
                // and the exuid header, and the app opens profile completion with the name filled
                // in.
                AppHarness.LogIn("pedro.ramirez", "Portal2019*");
                Assert.Equal("CompletionActivity", Device.CurrentActivity);
                Assert.Equal("pedro.ramirez", Device.GetView("txtEditUsername").Text);

                Device.Type("txtCheckInFirstName", "Pedro");
                Device.Type("txtCheckInFirstSurname", "Ramírez");
                Device.Type("txtCheckInEmail", "pedro.ramirez@correo.test");
                Device.Type("txtCheckInPhone", "3112223344");
                Device.Type("txtCheckInDni", "80123456");
                AcceptConsents();
                Device.Click("btnCheckInNext");
                Device.WaitIdle();
                Assert.Equal("VerifyCheckInActivity", Device.CurrentActivity);

                // The latest MIGRATION code is read from the Store, so a code issued earlier
                // cannot match.
                Device.Type("txtVerifyCode", app.Store.OtpCodes.Last(c => c.Process == "MIGRATION").Code);
                Device.Click("btnVerifyFinish");
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Pedro", Device.GetView("supplyUserNameTextView").Text);
                var user = app.Store.UserByLogin("pedro.ramirez@correo.test");
                // The ten-digit phone is stored with the country prefix. MergedInto ties the
                // legacy record to the new user's evvanixId, and the registration status is keyed
                // by the document number typed above.
                Assert.Equal("+573112223344", user.TelefonoPrincipal);
                Assert.Equal(user.EvvanixId, app.Store.LegacyByLogin("pedro.ramirez").MergedInto);
                Assert.True(app.Store.Migrations.Single().Notified);
                Assert.Equal("M2", app.Store.RegistrationStatus["80123456"]);

                // Logging in again with the legacy name signs in to the account it now belongs to.
                LogOut();
                // Once merged, the legacy name logs in to the account it now belongs to.
                AppHarness.Tap("btn_login");
                AppHarness.LogInHere("pedro.ramirez", "Portal2019*");
                Assert.Equal("Hola Pedro", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void AUserWithoutTheUpdatedConsentsAcceptsThemAndGoesOn()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn("sofia.herrera@correo.test");
                // This seeded user lacks the updated consents, so the log-in stops on the consent
                // screen instead of the home.
                Assert.Equal("CompletionConsentActivity", Device.CurrentActivity);

                AcceptConsents();
                Device.Click("btnCompletionConsentNext");
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Sofía", Device.GetView("supplyUserNameTextView").Text);
                // The acceptance must be recorded on the backend user, not just leave the screen.
                Assert.Contains(app.Store.UserByLogin("sofia.herrera@correo.test").Consents, c => c.Id == "74" && c.Given);
            }
        }

        [Fact]
        public void AUserWithLegacyAccountsMergesOneWithItsPassword()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn("luis.martinez@correo.test");
                Assert.Equal("MergeActivity", Device.CurrentActivity);
                // Only the legacy account listed as PORTAL is offered, even though a second legacy
                // account with the same login exists.
                Assert.Equal("luis.martinez@correo.test (PORTAL)", Device.GetView("account_name").Text);
                // This country has no legacy reset page: the app's own password recovery opens.
                Device.Click("btnMergeRecoverPassword");
                Device.WaitIdle();
                Assert.Equal("PasswordRecoveryEnterUsernameActivity", Device.CurrentActivity);
                Device.Back();

                Device.Click("account_check");
                // This is the other legacy account's password, so merging the selected account is
                // refused with the invalid-data message.
                Device.Type("txtMergePassword", "Oficina2018*");
                Device.Click("btnMergeEnter");
                Device.WaitIdle();
                Assert.Equal(InvalidData, Device.GetView("lblMessageActionDismiss").Text);

                Device.Click("btnAcceptActionDismiss");
                Device.Type("txtMergePassword", "Portal2019*");
                Device.Click("btnMergeEnter");
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                var luis = app.Store.UserByLogin("luis.martinez@correo.test");
                Assert.Equal(luis.EvvanixId, app.Store.LegacyByLogin("luis.martinez@correo.test", "PORTAL").MergedInto);
                // Only the selected legacy account is merged; the other keeps MergedInto null.
                Assert.Null(app.Store.LegacyByLogin("luis.martinez@correo.test", "OFICINA_VIRTUAL").MergedInto);
            }
        }

        [Fact]
        public void TheReverseMergeScreenLogsInWithTheMergedAccountsPassword()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                LogOut();

                // Opened directly after logging out; the screen names the last session's user and
                // takes the merged legacy account's password, not the user's own.
                Device.StartActivity("ReverseMergeActivity");
                Device.WaitIdle();
                Assert.Equal("Usuario ana.gomez@correo.test", Device.GetView("txtReverseUserName").Text);
                Device.Click("btnReverseRecoverPassword");
                Device.WaitIdle();
                Assert.Equal("PasswordRecoveryEnterUsernameActivity", Device.CurrentActivity);

                Device.Back();
                Device.Type("txtReversePassword", "Portal2019*");
                Device.Click("btnReverseEnter");
                Device.WaitIdle();

                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void AWrongPasswordOrABlankUserGetTheLogInsMessages()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn(password: "Mala2024*");
                Assert.Equal("LoginActivity", Device.CurrentActivity);
                Assert.Equal(InvalidData, Device.GetView("lblMessageActionDismiss").Text);

                Device.Click("btnAcceptActionDismiss");
                // Enter is not pressed, so the field error is expected from typing alone.
                Device.Type("txtLoginUser", "");
                Device.Type("txtLoginPassword", "Clave2024*");

                Assert.Equal("Revisa tu usuario, parece que no está correcto", Device.GetView("tilLoginUser").Error);
            }
        }

        [Fact]
        public void WithoutNetworkTheLogInSaysThereIsNoConnection()
        {
            using (new AppHarness())
            {
                AppHarness.PassOnboarding();
                AppHarness.Tap("btn_login");
                // The network is cut only after the log-in screen is up, so onboarding loads
                // normally. Dispose turns it back on.
                Device.Network = false;
                AppHarness.LogInHere("ana.gomez@correo.test", "Clave2024*");

                Assert.Equal("LoginActivity", Device.CurrentActivity);
                Assert.Equal("No tienes conexión a internet. Revisa tu conexión e inténtalo de nuevo.", Device.GetView("lblMessageActionDismiss").Text);
            }
        }

        [Fact]
        public void AServerErrorKeepsTheUserOnTheLogInWithItsMessage()
        {
            using (var app = new AppHarness())
            {
                // The token endpoint fails inside (HTTP 500).
                app.Store.Users = null;
                // With the Store's users cleared, the token request fails inside the backend, and
                // the app shows the same message as for bad credentials.
                AppHarness.LogIn();

                Assert.Equal("LoginActivity", Device.CurrentActivity);
                Assert.Equal(InvalidData, Device.GetView("lblMessageActionDismiss").Text);
            }
        }

        /// <summary>
        /// Like LogInHere, but it waits first and leaves any fingerprint offer open for the caller
        /// to answer.
        /// </summary>
        static void EnterCredentials(string user, string password)
        {
            Device.WaitIdle();
            Device.Type("txtLoginUser", user);
            Device.Type("txtLoginPassword", password);
            Device.Click("btnLoginEnter");
            Device.WaitIdle();
        }

        /// <summary>
        /// Opens the profile tab, closes the session and confirms; the wait lets the app settle on
        /// the public screen with btn_login.
        /// </summary>
        static void LogOut()
        {
            Device.Click("navigation_menu_profile");
            Device.Click("closeSessionLinearLayout");
            Device.Click("closeButton");
            Device.WaitIdle();
        }

        // Both consent boxes, each accepted on its consent screen.
        static void AcceptConsents()
        {
            // Each box opens its own consent screen, which btnAgree accepts and closes before the
            // next box is clicked.
            foreach (var check in new[] { "terms_and_condition_check", "privacy_check" })
            {
                Device.Click(check);
                Device.WaitIdle();
                Device.Click("btnAgree");
                Device.WaitIdle();
            }
        }

        // What the replacement's sign-in page answers: its redirect, with the code.
        static string SignIn(string page)
        {
            // Redirects are not followed, so the 302 and its Location header can be read;
            // following it would request redirect_uri itself.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var answer = client.GetAsync(page).GetAwaiter().GetResult();
                Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
                return answer.Headers.Location.ToString();
            }
        }
    }
}
