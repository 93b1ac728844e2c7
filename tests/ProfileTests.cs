/*
 * Drives the logged-in profile tab through the device harness and checks both what the screens
 * show and what the backend store holds afterwards. Each test works inside its own AppHarness
 * using block, and several tests seed or clear app.Store before the first screen loads.
 * OpenProfileOption logs in and opens one entry of the profile tab. Flows that end a session pair
 * LogOut with LogInAgain to show that a change carries into the next log-in. WaitIdle follows each
 * click that changes screen or reaches the backend, so the next lookup sees the settled screen.
 */
using System.Linq;
using Android.Host;
using Backend;
using Xunit;

namespace Tests
{
    /// <summary>The profile tab ("Mi Evvanix") and the screens it opens.</summary>
    public class ProfileTests
    {
        /// <summary>
        /// Identifier of the seeded account that AppHarness.LogIn enters with; the store lookups
        /// below and the seeded cases use it to reach that user's records.
        /// </summary>
        const string AnaId = "7c9e6679-7425-40de-944b-e07fc1f90ae7";

        /// <summary>
        /// Logs in from scratch, opens the profile tab and then the entry whose view id is given.
        /// The waits let each screen settle before the next click looks for its view, so callers
        /// can assert on the opened screen straight away.
        /// </summary>
        static void OpenProfileOption(string option)
        {
            AppHarness.LogIn();
            Device.Click("navigation_menu_profile");
            Device.WaitIdle();
            Device.Click(option);
            Device.WaitIdle();
        }

        /// <summary>
        /// Ends the session from the profile tab, where closeSessionLinearLayout lives, so callers
        /// must show that tab first, by clicking navigation_menu_profile or by going Back to it;
        /// closeButton then confirms.
        /// </summary>
        static void LogOut()
        {
            Device.Click("closeSessionLinearLayout");
            Device.Click("closeButton");
            Device.WaitIdle();
        }

        /// <summary>
        /// Starts from the screen LogOut leaves, taps the login button and enters the given
        /// credentials; callers then read Device.CurrentActivity to tell a successful log-in
        /// (HomeActivity) from a refused one (LoginActivity).
        /// </summary>
        static void LogInAgain(string user, string password)
        {
            AppHarness.Tap("btn_login");
            AppHarness.LogInHere(user, password);
        }

        [Fact]
        public void NotificationsListTheStoreOnesNarrowWithTheFilterAndOpenTheirDetail()
        {
            using (new AppHarness())
            {
                OpenProfileOption("notificationRelativeLayout");
                // The seeded store holds three notifications for this user, and the list is
                // expected to show each of them.
                Assert.Equal(3, Device.GetView("notificationRecyclerView").Items.Count);

                // Typing "corte" narrows the list to the scheduled-outage subject; clearing the
                // field at the next step brings the full list back so the bill notification can be
                // opened.
                Device.Type("notificationSearchEditText", "corte");
                Device.WaitIdle();
                // Each list item's text joins its fields with " / ", so the first part is the
                // subject.
                Assert.Equal("Corte programado", Device.GetView("notificationRecyclerView").Items.Single().Split(" / ")[0]);

                Device.Type("notificationSearchEditText", "");
                Device.WaitIdle();
                // The quoted text selects the row showing that subject; its detail screen shows
                // the notification's type and full description.
                Device.Click("'Tu factura está lista'");
                Device.WaitIdle();
                Assert.Equal("Factura", Device.GetView("notificationTypeTextView").Text);
                Assert.Equal("La factura 610006 del suministro 3001234 ya está disponible.", Device.GetView("notificationDescriptionTextView").Text);
            }
        }

        [Fact]
        public void DeletingTheUnreadNotificationsRemovesThemFromTheStoreAndClearsTheBadge()
        {
            using (var app = new AppHarness())
            {
                OpenProfileOption("notificationRelativeLayout");
                // Deletes two of the three notifications. Each round taps the delete icon, the row
                // with that subject and the confirm button, in that order, then waits so the
                // deletion finishes before the next round starts.
                foreach (var subject in new[] { "Tu factura está lista", "Corte programado" })
                {
                    Device.Click("deleteImageView");
                    Device.Click("'" + subject + "'");
                    Device.Click("deleteNotificationButton");
                    Device.WaitIdle();
                }

                // Only the third notification is left on screen.
                Assert.Equal("Pago recibido", Device.GetView("notificationRecyclerView").Items.Single().Split(" / ")[0]);
                // The store itself has lost the two deleted ones, so deleting is more than a
                // change to the local list; the one left has id N-1001.
                Assert.Equal(new[] { "N-1001" }, app.Store.Notifications.Select(n => n.IdNotificacion));

                // Back on the profile tab, neither badge view may exist once no unread
                // notification is left.
                Device.Back();
                Device.WaitIdle();
                Assert.Null(Device.GetScreen().Find("notificationMenuBadgeView"));
                Assert.Null(Device.GetScreen().Find("notificationBadgeView"));
            }
        }

        [Fact]
        public void AUserWithoutNotificationsSeesTheEmptyViewAndNoBadge()
        {
            using (var app = new AppHarness())
            {
                // Emptying the store before logging in makes the notification screen load an empty
                // list.
                app.Store.Notifications.Clear();
                OpenProfileOption("notificationRelativeLayout");

                // An empty list shows the empty-state layout instead of rows, and the menu badge
                // is absent afterwards.
                Assert.True(Device.GetView("notificationEmptyLinearLayout").Shown);
                Device.Back();
                Device.WaitIdle();
                Assert.Null(Device.GetScreen().Find("notificationMenuBadgeView"));
            }
        }

        [Fact]
        public void CasesListTheStoreOnesFilterThemAndOpenTheirDetail()
        {
            using (var app = new AppHarness())
            {
                // Two requests filed earlier (as the contact form files them): one closed, one open.
                app.Store.Cases.Add(new Case
                {
                    NumeroProtocolo = "4900012", NumeroSuministro = "3001234", FechaApertura = "2024-05-02", Estado = "Cerrado",
                    Detalle = "Reclamo - Cobro de consumo", Direccion = "CL 45 # 12-30 AP 301", Notas = "El consumo facturado no corresponde a la lectura del medidor.",
                    Origen = "APP", Referencia = "Edificio Los Pinos", EvvanixId = AnaId
                });
                // The second case has a different supply, detail and state, so the "reclamo"
                // filter below can tell the two apart.
                app.Store.Cases.Add(new Case
                {
                    NumeroProtocolo = "4900031", NumeroSuministro = "3005678", FechaApertura = "2024-06-10", Estado = "Abierto",
                    Detalle = "Solicitud - Cambio de medidor", Direccion = "KR 7 # 80-15", Notas = "La pantalla del medidor no enciende.",
                    Origen = "APP", Referencia = "Frente al parque", EvvanixId = AnaId
                });
                // Both stored cases appear, so the list is built from the cases added above.
                OpenProfileOption("statusCasesRelativeLayout");
                Assert.Equal(2, Device.GetView("casesRecyclerView").Items.Count);

                // "reclamo" matches only the first case's detail "Reclamo - Cobro de consumo",
                // even though the letter case differs, so the list narrows to protocol 4900012.
                Device.Type("casesFilterEditText", "reclamo");
                Device.WaitIdle();
                Assert.StartsWith("Solicitud Nº: 4900012", Device.GetView("casesRecyclerView").Items.Single());
                // The stored state "Cerrado" is shown as "Finalizado", so the screen maps backend
                // states to its own labels.
                Assert.Equal("Estado: Finalizado", Device.GetView("status_textview").Text);

                // The row is picked by the address it shows; the detail screen then prints the
                // stored Notas and Referencia behind fixed prefixes.
                Device.Click("'CL 45 # 12-30 AP 301'");
                Device.WaitIdle();
                Assert.Equal("CaseDetailActivity", Device.CurrentActivity);
                Assert.Equal("Descripción: El consumo facturado no corresponde a la lectura del medidor.", Device.GetView("description_textview").Text);
                Assert.Equal("Referencia: Edificio Los Pinos", Device.GetView("reference_textview").Text);

                // Back on the list, a filter that matches no case replaces the rows with the
                // empty-result layout.
                Device.Back();
                Device.Type("casesFilterEditText", "sin coincidencias");
                Device.WaitIdle();
                Assert.True(Device.GetView("emptyResultLinearLayout").Shown);
            }
        }

        [Fact]
        public void AUserWithoutCasesSeesTheNoCasesView()
        {
            using (new AppHarness())
            {
                // No case is seeded here, so the screen shows its no-cases state with a button and
                // has no list view at all.
                OpenProfileOption("statusCasesRelativeLayout");

                Assert.NotNull(Device.GetScreen().Find("state_no_cases_resume_button"));
                Assert.Null(Device.GetScreen().Find("casesRecyclerView"));
            }
        }

        [Fact]
        public void CreditCardSpaceShowsTheStoredCardOfThePrincipalSupply()
        {
            using (new AppHarness())
            {
                OpenProfileOption("creditCardSpaceRelativeLayout");

                // The client number shows the supply with its check digit after a dash, as
                // 3001234-2. The three amounts come from the card stored for that supply:
                // 1.850.000 available plus 650.000 used gives the 2.500.000 limit.
                Assert.Equal("Nº de cliente 3001234-2", Device.GetView("creditCard_number_client").Text);
                Assert.Equal("$2.500.000", Device.GetView("amount_space_credit_card").Text);
                Assert.Equal("$1.850.000", Device.GetView("amount_available_credit_card").Text);
                Assert.Equal("$650.000", Device.GetView("amount_used_credit_card").Text);
            }
        }

        [Fact]
        public void ASupplyWithoutACardShowsTheNoCardView()
        {
            using (var app = new AppHarness())
            {
                // Clearing the stored cards before the screen opens leaves the principal supply
                // without a card, so neither the card detail nor its amounts are built.
                app.Store.CreditCards.Clear();
                OpenProfileOption("creditCardSpaceRelativeLayout");

                Assert.Null(Device.GetScreen().Find("creditCardDetail"));
                Assert.Null(Device.GetScreen().Find("amount_space_credit_card"));
            }
        }

        [Fact]
        public void ProductsLeadToTheMakeTurnSite()
        {
            using (new AppHarness())
            {
                OpenProfileOption("productsRelativeLayout");
                // The turn entry first opens its own screen; only that screen's button sends the
                // user out to the site.
                Device.Click("layMakeTurn");
                Device.WaitIdle();
                Assert.Equal("MakeTurnActivity", Device.CurrentActivity);

                Device.Click("btnMakeTurn");
                Device.WaitIdle();
                // The last external intent must carry the site address in its data; the connect
                // test below checks its own site the same way.
                Assert.Contains("dat=https://www.energia-servicios.example/flexipagos", Device.ExternalIntents.Last());
            }
        }

        [Fact]
        public void ConnectOpensItsSite()
        {
            using (new AppHarness())
            {
                OpenProfileOption("connectRelativeLayout");
                Device.Click("connectButton");
                Device.WaitIdle();

                Assert.Contains("dat=https://www.energia-servicios.example/conecta", Device.ExternalIntents.Last());
            }
        }

        [Fact]
        public void EditedNameAndPhonesAreStoredAndTheSummaryGreetsTheNewName()
        {
            using (var app = new AppHarness())
            {
                OpenProfileOption("editPersonalDataRelativeLayout");
                // The edit form opens filled with the stored first and last name.
                Assert.Equal("Ana", Device.GetView("firstNameTextInputEditText").Text);
                Assert.Equal("Gómez", Device.GetView("lastNameTextInputEditText").Text);

                Device.Type("firstNameTextInputEditText", "Luisa");
                // Phones are typed without a dial code; the assertions after saving show how the
                // store holds them.
                Device.Type("celNumberTextInputEditText", "3109998877");
                Device.Type("housePhoneNumberTextInputEditText", "6012345");
                // A top-level domain longer than three letters is a valid address too.
                Device.Type("emailTextInputEditText", "ana.gomez@correo.online");
                // Save is on only while every field passes its check; the malformed-input test
                // below shows it off for each failing field.
                Assert.True(Device.GetView("saveAndValidateDataButton").Enabled);
                Device.Click("saveAndValidateDataButton");
                Device.WaitIdle();

                var user = app.Store.UserByEvvanixId(AnaId);
                Assert.Equal("Luisa", user.Nombre);
                Assert.Equal("ana.gomez@correo.online", user.Email);
                // The mobile typed as 3109998877 is stored as +573109998877, and the house phone
                // typed as 6012345 is stored as 16012345.
                Assert.Equal("+573109998877", user.TelefonoPrincipal);
                Assert.Equal("16012345", user.TelefonoSecundario);
                // Reopening the form shows the house phone as typed, without the stored leading 1,
                // and with no validation error on its field.
                Device.Click("navigation_menu_profile");
                Device.Click("editPersonalDataRelativeLayout");
                Device.WaitIdle();
                Assert.Equal("6012345", Device.GetView("housePhoneNumberTextInputEditText").Text);
                Assert.True(string.IsNullOrEmpty(Device.GetView("housePhoneNumberTextInputLayout").Error));
                Device.Back();
                // The consumption tab greets the user by the saved first name, so the summary
                // picks up the edit within the same session.
                Device.Click("navigation_menu_consumption");
                Device.WaitIdle();
                Assert.Equal("Hola Luisa", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void AMalformedEmailOrMobileShowsItsMessageAndKeepsSaveOff()
        {
            using (new AppHarness())
            {
                OpenProfileOption("editPersonalDataRelativeLayout");

                // "ana@correo" has no dot and ending after the domain, so the e-mail layout shows
                // its format error and Save stays off.
                Device.Type("emailTextInputEditText", "ana@correo");
                Assert.Equal("Revisa el formato del correo electrónico.", Device.GetView("emailTextInputLayout").Error);
                Assert.False(Device.GetView("saveAndValidateDataButton").Enabled);

                // A ten-digit mobile that starts with 2 fails the first-digit rule.
                Device.Type("celNumberTextInputEditText", "2109998877");
                Assert.Equal("El celular debe empezar por 3.", Device.GetView("celNumberTextInputLayout").Error);
                Assert.False(Device.GetView("saveAndValidateDataButton").Enabled);

                // "31099" starts with 3 but has only five digits, so the length message is shown
                // instead.
                Device.Type("celNumberTextInputEditText", "31099");
                Assert.Equal("El celular debe tener 10 dígitos.", Device.GetView("celNumberTextInputLayout").Error);
                Assert.False(Device.GetView("saveAndValidateDataButton").Enabled);
            }
        }

        [Fact]
        public void AChangedPasswordIsStoredAndTakenByTheNextLogIn()
        {
            using (var app = new AppHarness())
            {
                OpenProfileOption("changePasswordRelativeLayout");
                // The old, new and confirm fields are filled before the button is pressed;
                // Clave2024* is the seeded password.
                Device.Type("txt_change_password_ancient", "Clave2024*");
                Device.Type("txt_change_password_new", "NuevaClave9#");
                Device.Type("txt_change_password_confirm", "NuevaClave9#");
                Device.Click("btn_change_password");
                Device.WaitIdle();
                // The success text is in the system alert's message view, and the store already
                // holds the new password.
                Assert.Equal("Tu contraseña fue actualizada.", Device.GetView("android:message").Text);
                Assert.Equal("NuevaClave9#", app.Store.UserByEvvanixId(AnaId).Password);

                // android:button1 is the alert's positive button; closing the alert leaves the
                // profile tab in place for LogOut.
                Device.Click("android:button1");
                Device.WaitIdle();
                LogOut();
                // Logging in with the new password reaches HomeActivity.
                LogInAgain("ana.gomez@correo.test", "NuevaClave9#");
                Assert.Equal("HomeActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void AWrongOldPasswordShowsItsMessageAndChangesNothing()
        {
            using (var app = new AppHarness())
            {
                OpenProfileOption("changePasswordRelativeLayout");
                Device.Type("txt_change_password_ancient", "Mala2024*");
                Device.Type("txt_change_password_new", "NuevaClave9#");
                Device.Type("txt_change_password_confirm", "NuevaClave9#");
                Device.Click("btn_change_password");
                Device.WaitIdle();

                // The wrong old password is reported on the old-password field's layout, and the
                // stored password stays the seeded one.
                Assert.Equal("Revisa tu contraseña, no está correcta", Device.GetView("til_change_password_ancient").Error);
                Assert.Equal("Clave2024*", app.Store.UserByEvvanixId(AnaId).Password);
            }
        }

        /// <summary>
        /// Walks the change-username flow with the phone option: it opens the screen, picks the
        /// phone radio button and continues. It then sets the country list if one is given, types
        /// the number and taps next, which is where the code is sent or the request is refused.
        /// When country is null the list keeps its default choice.
        /// </summary>
        static void AskForNewPhone(string phone, string country = null)
        {
            OpenProfileOption("changeUsernameRelativeLayout");
            Device.Click("rbtnPhone");
            Device.Click("btnChangeUsernameFinish");
            Device.WaitIdle();
            if (country != null) Device.Pick("phoneidentificationspinner", country);
            Device.Type("txt_changeusername_newuser_username", phone);
            Device.Click("btn_changeusername_newuser_next");
            Device.WaitIdle();
        }

        [Fact]
        public void ANewPhoneUsernameConfirmedWithItsCodeIsStoredAndTakenByTheNextLogIn()
        {
            using (var app = new AppHarness())
            {
                // Typed as the field's hint shows it, with the dial code.
                AskForNewPhone("+573109998877");
                // The last stored code was sent to the number as typed, so the test can type that
                // same code back.
                var code = app.Store.OtpCodes.Last();
                Assert.Equal("+573109998877", code.Contact);

                Device.Type("txtVeriyUsernameCode", code.Code);
                Device.Click("btnVerifyUsernameFinish");
                Device.WaitIdle();
                Assert.Equal("Tu usuario fue actualizado.", Device.GetView("android:message").Text);
                // After the success alert, the new phone is the user's main phone in the store.
                Assert.Equal("+573109998877", app.Store.UserByEvvanixId(AnaId).TelefonoPrincipal);

                Device.Click("android:button1");
                Device.WaitIdle();
                // The profile tab is opened first because LogOut needs its close-session entry.
                Device.Click("navigation_menu_profile");
                LogOut();
                // The new username logs in when typed as the bare ten digits, without the +57 the
                // store holds.
                LogInAgain("3109998877", "Clave2024*");
                Assert.Equal("HomeActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void ANewPhoneTypedWithoutDialCodeTakesTheCountryChosenInTheList()
        {
            using (var app = new AppHarness())
            {
                // "987654321" typed with Perú chosen becomes +51987654321, so the chosen country's
                // dial code is put in front.
                AskForNewPhone("987654321", "Perú");

                Assert.Equal("+51987654321", app.Store.OtpCodes.Last().Contact);
            }
        }

        [Fact]
        public void AWrongCodeOrATakenUsernameShowsTheAppsDialogAndChangesNothing()
        {
            using (var app = new AppHarness())
            {
                AskForNewPhone("3109998877");
                // Six zeros are expected not to match the sent code. The app's dismiss dialog
                // shows the error, and the main phone stays the seeded +573001234567.
                Device.Type("txtVeriyUsernameCode", "000000");
                Device.Click("btnVerifyUsernameFinish");
                Device.WaitIdle();
                Assert.Equal("El código de verificación no es correcto. Revísalo e inténtalo de nuevo.", Device.GetView("lblMessageActionDismiss").Text);
                Assert.Equal("+573001234567", app.Store.UserByEvvanixId(AnaId).TelefonoPrincipal);
            }

            // A second harness runs the taken-username case from a new start.
            using (var app = new AppHarness())
            {
                // Another stored user already has +573109998877 as main phone; the test expects
                // the default country to turn 3109998877 into that same number, so the request
                // collides.
                app.Store.Users.Add(new User { Username = "otro@correo.test", Email = "otro@correo.test", EvvanixId = "other", TelefonoPrincipal = "+573109998877", NumeroDocumentoIdentidad = "79888777" });
                AskForNewPhone("3109998877");

                // The flow stays on the new-username screen with the dismiss dialog, and no code
                // is stored.
                Assert.Equal("ChangeUsernameNewUsernameActivity", Device.CurrentActivity);
                Assert.NotNull(Device.GetScreen().Find("lblMessageActionDismiss"));
                Assert.Empty(app.Store.OtpCodes);
            }
        }

        /// <summary>
        /// Opens the add-document screen and fills country, type and number without submitting, so
        /// callers can check the field's validation before they click the finish button.
        /// </summary>
        static void TypeDocument(string number)
        {
            OpenProfileOption("addDocumentRelativeLayout");
            Device.Pick("spDocumentCountry", "Colombia");
            Device.Pick("spDocumentType", "CC");
            Device.Type("txtNewDocument", number);
        }

        [Fact]
        public void AValidDocumentIsAddedToTheAccount()
        {
            using (var app = new AppHarness())
            {
                TypeDocument("52998877");
                Device.Click("btnAddDocumentFinish");
                Device.WaitIdle();

                Assert.Equal("Agregamos el documento a tu cuenta.", Device.GetView("txtDocumentNumber").Text);
                var added = app.Store.PersonalIds.Single();
                // The stored record belongs to this user with country CO, and its value joins type
                // and number as CC-52998877.
                Assert.Equal((AnaId, "CO"), (added.EvvanixId, added.Country));
                Assert.Equal("CC-52998877", added.Value);
            }
        }

        [Fact]
        public void AnInvalidOrAlreadyHeldDocumentShowsTheAppsMessage()
        {
            using (var app = new AppHarness())
            {
                // Letters in the number fail validation at once, before any submit, and keep the
                // finish button off.
                TypeDocument("12AB");
                Assert.Equal("Revisa tu número de documento, parece que no está correcto.", Device.GetView("til_new_document").Error);
                Assert.False(Device.GetView("btnAddDocumentFinish").Enabled);

                // A well-formed number passes the field check, but the submit is refused because
                // the account already holds a document, and nothing is added to the store.
                Device.Type("txtNewDocument", "1020304050");
                Device.Click("btnAddDocumentFinish");
                Device.WaitIdle();
                Assert.Equal("Tu cuenta ya tiene un documento registrado.", Device.GetView("lblMessageActionDismiss").Text);
                Assert.Empty(app.Store.PersonalIds);
            }
        }

        /// <summary>
        /// Taps the login button and reports whether a fingerprint prompt opened; it returns a bool
        /// so one test can expect both outcomes.
        /// </summary>
        static bool AsksForFingerprint()
        {
            Device.Click("btn_login");
            Device.WaitIdle();
            return Device.GetScreen().Dialogs.Any(d => d.Type == "FingerprintPrompt");
        }

        [Fact]
        public void TheFingerprintToggleDecidesWhetherTheLogInAsksForTheFingerprint()
        {
            using (new AppHarness())
            {
                OpenProfileOption("biometricRelativeLayout");
                // The toggle starts off; ticking it and leaving the screen is enough for the next
                // log-in to ask for the fingerprint.
                Assert.Equal(false, Device.GetView("biometricCheckBox").Checked);
                Device.Click("biometricCheckBox");
                Device.Back();
                LogOut();
                Assert.True(AsksForFingerprint());

                // A successful fingerprint answer logs in, so the profile tab can be reached again
                // to turn the toggle off.
                Device.AnswerFingerprint(true);
                Device.WaitIdle();
                Device.Click("navigation_menu_profile");
                Device.Click("biometricRelativeLayout");
                // The toggle is still on. Once it is cleared, the login button no longer asks for
                // the fingerprint.
                Assert.Equal(true, Device.GetView("biometricCheckBox").Checked);
                Device.Click("biometricCheckBox");
                Device.Back();
                LogOut();
                Assert.False(AsksForFingerprint());
            }
        }

        [Fact]
        public void ADeletedAccountLeavesThePublicHomeAndCannotLogInAgain()
        {
            using (var app = new AppHarness())
            {
                OpenProfileOption("deleteAccountRelativeLayout");
                // Cancel closes the confirmation without deleting: no dialog remains and the user
                // is still stored.
                Device.Click("btnCancel");
                Assert.Empty(Device.GetScreen().Dialogs);
                Assert.NotNull(app.Store.UserByEvvanixId(AnaId));

                // Reopening the option and confirming removes the user from the store and ends on
                // the public home.
                Device.Click("deleteAccountRelativeLayout");
                Device.Click("btnDeleteUser");
                Device.WaitIdle();
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);
                Assert.Null(app.Store.UserByEvvanixId(AnaId));

                // The old credentials are then refused on the login screen with the generic
                // wrong-data message.
                LogInAgain("ana.gomez@correo.test", "Clave2024*");
                Assert.Equal("LoginActivity", Device.CurrentActivity);
                Assert.Equal("Los datos ingresados no son correctos. Revísalos e inténtalo de nuevo.", Device.GetView("lblMessageActionDismiss").Text);
            }
        }

        [Fact]
        public void LoggingOutShowsThePublicHomeAlsoAfterARestart()
        {
            using (new AppHarness())
            {
                // Logs in directly and opens the profile tab, because LogOut needs it.
                AppHarness.LogIn();
                Device.Click("navigation_menu_profile");
                LogOut();
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);

                // After a restart the app still opens on the public home, so the log-out holds
                // across launches.
                Device.Restart();
                Device.WaitIdle();
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);
            }
        }
    }
}
