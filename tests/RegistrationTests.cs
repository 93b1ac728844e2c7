/*
 * Drives the Android app through its person, business and alternative registration forms and its
 * password and username recovery flows, then checks both the screens and the backend Store. Every
 * test opens its own AppHarness in a using block, so nothing carries over between tests. Shared
 * static helpers type into views and tap them by id, always passing onboarding first except where
 * RegisterActivity is started directly. Codes the backend would send by SMS or e-mail are read
 * back from Store.OtpCodes and typed in, so verification steps finish without a real message.
 */
using System;
using System.Linq;
using Android.Host;
using Backend;
using Common.functions;
using Xunit;
using static Tests.AppHarness;

namespace Tests
{
    public class RegistrationTests
    {
        /// <summary>
        /// Reads the Text of a view on the current screen by id, or null when Find returns nothing,
        /// through the null-conditional. The default id is the app's own dismiss dialog label;
        /// tests pass android:title or android:message to read a standard Android alert dialog
        /// instead.
        /// </summary>
        static string Dialog(string view = "lblMessageActionDismiss") => Device.GetScreen().Find(view)?.Text;

        /// <summary>The last code the backend sent for the process, as the SMS or e-mail would show it.</summary>
        static string SentCode(Store store, string process) => store.OtpCodes.Last(c => c.Process == process).Code;

        /// <summary>Public home → Persona → Registrarme: step one with the document, e-mail and phone.</summary>
        static void PersonStepOne(string document, string email, string phone)
        {
            // The flow starts on the public home reached through onboarding and only then taps the
            // register button.
            AppHarness.PassOnboarding();
            Tap("btn_register");
            Device.Type("etxtConsultUserIdentification", document);
            Device.Type("txt_regist_fast_email", email);
            // The Colombia prefix is picked before the phone is typed. The backend later stores
            // and sends to the typed ten digits with +57 in front, as the tuple and contact
            // assertions in the tests expect.
            Device.Pick("phoneidentificationspinner", "Colombia,(+57)");
            Device.Type("txt_reg_fast_phone", phone);
            Tap("btnConsultar");
        }

        /// <summary>Step two: the phone prefix, the password twice and both consents, then Crear cuenta.</summary>
        static void PersonStepTwo(string password)
        {
            // The same spinner id is picked again on step two; the helper does not rely on step
            // one's choice still being shown.
            Device.Pick("phoneidentificationspinner", "Colombia,(+57)");
            Device.Type("txtRegFastPassword1", password);
            Device.Type("txtRegFastPasswordConfirm", password);
            // AcceptConsents pairs each checkbox with its agree button, so both consents end up
            // ticked before Crear cuenta is tapped.
            AcceptConsents("checkTermsAndConditions", "checkTermsAndConditionsText2");
            Tap("btnRegFast2Next");
        }

        /// <summary>Public home → Empresa → Registrarme: the bakery's name, NIT, e-mail and phone.</summary>
        static void OpenAndFillTheBusinessForm()
        {
            // The business path taps btn_business before btn_register, which reaches the Empresa
            // form rather than the person form.
            AppHarness.PassOnboarding();
            Device.Click("btn_business");
            Tap("btn_register");
            Device.Type("txtCheckInFirstName", "Panaderia");
            Device.Type("txtCheckInFirstSurname", "Marta");
            // The NIT is split over two fields and stored joined: 900123456 and 7 become
            // 9001234567, the value the business test reads back from the stored user.
            Device.Type("userIdentificationTextB2B", "900123456");
            Device.Type("userIdentificationTextB2B2", "7");
            Device.Type("txtCheckInEmail", "contacto@panaderiasol.test");
            Device.Type("txtCheckInPhone", "3201112233");
        }

        /// <summary>
        /// Each box tap opens a screen that is left only through btnAgree. The Back test shows that
        /// leaving it any other way leaves the box unticked, so the agree tap is what makes the
        /// consent count.
        /// </summary>
        static void AcceptConsents(string terms, string privacy)
        {
            Tap(terms);
            Tap("btnAgree");
            Tap(privacy);
            Tap("btnAgree");
        }

        [Fact]
        public void AKnownClientRegistersFromHisClientRecordAndLogsIn()
        {
            using (var app = new AppHarness())
            {
                PersonStepOne("79888777", "carlos.perez@correo.test", "3109876543");
                // A document found among client records fills the name fields on step one and
                // disables the document field, so step two needs no typed names.
                Assert.Equal("Carlos Andrés", Device.GetView("txtNameRegFast").Text);
                Assert.Equal("Pérez Díaz", Device.GetView("txtLastNameRegFast").Text);
                Assert.False(Device.GetView("txtCedulaRegFast").Enabled);

                // This client skips the code screen: step two goes straight to the success dialog,
                // unlike the new-person test.
                PersonStepTwo("Nueva2024*");

                Assert.Equal("¡Registro exitoso!", Dialog("android:title"));
                var user = app.Store.UserByLogin("carlos.perez@correo.test");
                Assert.Equal(("+573109876543", "79888777", "Nueva2024*"), (user.TelefonoPrincipal, user.NumeroDocumentoIdentidad, user.Password));
                // RegistrationStatus is keyed by document type, a dash, then number; the expected
                // value differs from the one set by the SMS-confirmed registration.
                Assert.Equal("R4", app.Store.RegistrationStatus["CC-79888777"]);

                // android:button1 is the positive button of the alert dialog; it closes the
                // success dialog before the login.
                Tap("android:button1");
                LogInHere("carlos.perez@correo.test", "Nueva2024*");
                Assert.Equal("HomeActivity", Device.CurrentActivity);
                Assert.Equal("Hola Carlos Andrés", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void ANewPersonConfirmsThePhoneWithTheSmsCode()
        {
            using (var app = new AppHarness())
            {
                PersonStepOne("52123456", "laura.diaz@correo.test", "3157650000");
                // An unknown document leaves the name fields empty, so they are typed here before
                // step two.
                Device.Type("txtNameRegFast", "Laura");
                Device.Type("txtLastNameRegFast", "Díaz");
                PersonStepTwo("Nueva2024*");

                Assert.Equal("VerifyCheckInActivity", Device.CurrentActivity);
                // No user exists yet after step two; the account is created only once the SMS code
                // is verified.
                Assert.Null(app.Store.UserByLogin("laura.diaz@correo.test"));
                Assert.Equal("+573157650000", app.Store.OtpCodes.Last().Contact);
                Device.Type("txtVerifyCode", SentCode(app.Store, "REGISTRATION"));
                Tap("btnVerifyFinish");

                // The success message may appear either as a system dialog title or in the app's
                // dialog label, so either is accepted through ??.
                Assert.Equal("¡Registro exitoso!", Dialog("android:title") ?? Dialog());
                Assert.Equal("Nueva2024*", app.Store.UserByLogin("laura.diaz@correo.test").Password);
                Assert.Equal("R2", app.Store.RegistrationStatus["CC-52123456"]);
            }
        }

        [Fact]
        public void CreatingTheAccountOfflineSaysSoAndLetsTheUserTryAgain()
        {
            using (new AppHarness())
            {
                PersonStepOne("52123456", "laura.diaz@correo.test", "3157650000");
                Device.Type("txtNameRegFast", "Laura");
                Device.Type("txtLastNameRegFast", "Díaz");
                // The network is cut only after step one, so the document lookup succeeds and only
                // the create call of step two runs offline.
                Device.Network = false;
                PersonStepTwo("Nueva2024*");

                Assert.Equal(CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION, Dialog());
                Tap("btnAcceptActionDismiss");
                // After the offline dialog is dismissed the create button is enabled again, which
                // is what lets the user retry.
                Assert.True(Device.GetView("btnRegFast2Next").Enabled);
            }
        }

        [Fact]
        public void AnEmailThatHasAnAccountShowsTheAlreadyRegisteredDialogAndLeadsToTheLogIn()
        {
            using (new AppHarness())
            {
                // A new document with the e-mail of an account: found by the e-mail alone.
                PersonStepOne("71222333", "ana.gomez@correo.test", "");

                // The e-mail alone matches an account here, and the dialog's positive button leads
                // to the login screen.
                Assert.Equal("Ya tienes una cuenta registrada. Inicia sesión con tu usuario y contraseña.", Dialog("android:message"));
                Tap("android:button1");
                Assert.Equal("LoginActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void ABusinessRegistersWithItsNitAndTheSmsCode()
        {
            using (var app = new AppHarness())
            {
                OpenAndFillTheBusinessForm();
                // The business form takes the password on the same screen as the data, so no
                // second step comes before the code.
                Device.Type("txtCheckInPassword", "Empresa2024*");
                Device.Type("txtCheckInReenterPassword", "Empresa2024*");
                AcceptConsents("termsAndConditionCheck", "privacyCheck");
                Tap("btnCheckInNext");
                Device.Type("txtVerifyCode", SentCode(app.Store, "REGISTRATION"));
                Tap("btnVerifyFinish");

                Assert.Equal("¡Registro exitoso!", Dialog("android:title"));
                var user = app.Store.UserByLogin("contacto@panaderiasol.test");
                // TipoCliente is upper-cased before comparing, so the letter case of the stored
                // value does not affect the test.
                Assert.Equal(("NIT", "9001234567", "EMPRESA", "+573201112233"),
                    (user.TipoDocumentoIdentidad, user.NumeroDocumentoIdentidad, user.TipoCliente.ToUpperInvariant(), user.TelefonoPrincipal));
            }
        }

        [Fact]
        public void APasswordIsRecoveredWithTheEmailedCodeAndReplacesTheOldOne()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                Tap("btn_login");
                Tap("btnLoginRecoverPassword");
                Device.Type("txtUsername", "ana.gomez@correo.test");
                Tap("btnEnterUsernameNext");
                // Recovery by e-mail sends the code to the e-mail itself, the contact of the
                // latest stored code.
                Assert.Equal("ana.gomez@correo.test", app.Store.OtpCodes.Last().Contact);

                Device.Type("txtRecoverPasswordCode", SentCode(app.Store, "RESET_PASSWORD"));
                Device.Type("txtRecoverPasswordNewPassword", "Otra2025#");
                Device.Type("txtRecoverPasswordConfirmNewPassword", "Otra2025#");
                Tap("btnRecoverPasswordFinish");
                Assert.Equal("Tu contraseña fue actualizada. Ya puedes iniciar sesión.", Dialog("android:message"));
                Tap("android:button1");

                // The old password must now fail with the invalid-data dialog; only the new one
                // reaches the home screen.
                LogInHere("ana.gomez@correo.test", "Clave2024*");
                Assert.Equal(CommonsConstantsCO.MESSAGE_DIALOG_INVALIDDATA, Dialog());
                Tap("btnAcceptActionDismiss");
                LogInHere("ana.gomez@correo.test", "Otra2025#");
                Assert.Equal("HomeActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void AnUnknownEmailEndsInTheNotAClientPopup()
        {
            using (new AppHarness())
            {
                AppHarness.PassOnboarding();
                Tap("btn_login");
                Tap("btnLoginRecoverPassword");
                Device.Type("txtUsername", "nadie@correo.test");
                Tap("btnEnterUsernameNext");

                // An unknown user ends in a popup whose button opens the fast registration screen
                // instead of the login.
                Assert.Equal("No encontramos una cuenta con ese usuario. Regístrate para ingresar.", Dialog("viewPopUpRecoverPasswordNoCliente"));
                Tap("buttonPopUpRecoverPasswordNoCliente");
                Assert.Equal("RegistrationFastActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void AnAlreadyRegisteredDocumentOnTheAlternativeFormRecoversThePasswordByDocument()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                FillAlternativeForm("Ana", "1020304050", "ana.gomez@correo.test", "Pedro2024*");
                // A document that already has an account makes the alternative form offer a
                // password update, which opens recovery with the document already filled in.
                Tap("updatePasswordButton");
                Assert.Equal("PasswordRecoveryActivity", Device.CurrentActivity);
                Assert.Equal("1020304050", Device.GetView("documentEditText").Text);
                Tap("'Continuar'");

                Assert.Equal("Ingresa el código que enviamos a tu correo(ana.gomez@correo.test)", Device.GetView("descriptionEmailTextView").Text);
                // This flow stores its code under RECOVER_PASSWORD, not the RESET_PASSWORD of the
                // login recovery, and SentCode filters by process, so the right code is taken.
                Device.Type("verificationCodeEditText", SentCode(app.Store, "RECOVER_PASSWORD"));
                Device.Type("passwordEditText", "Nueva2025$");
                Device.Type("passwordConfirmationEditText", "Nueva2025$");
                Tap("'Guardar contraseña'");

                // Saving the new password replaces the stored one and also ends on the private
                // home, whose greeting is checked next.
                Assert.Equal("Nueva2025$", app.Store.UserByLogin("ana.gomez@correo.test").Password);
                // The session check logs in with the stored 10-digit document as it stands.
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        [Fact]
        public void AUsernameIsRecoveredByDocumentAndTheNewOneLogsIn()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                Tap("btn_login");
                Tap("btnLoginRecoverUsername");
                Device.Type("txtRecoverUsernameDni", "1020304050");
                Tap("btnEnterDocumentNext");
                // The document lookup shows the account's phone in +57 form before a channel is
                // chosen.
                Assert.Equal("+573001234567", Device.GetView("txtRecoverUserPhone").Text);
                Tap("rbtnEmail");
                Tap("btnRecoverUserFinish");

                Assert.Equal("+573001234567", app.Store.OtpCodes.Last().Contact);
                // SentCode takes the last code of the process, so this call reads the first
                // RESET_USERNAME code and the later calls read the newer one sent to the new
                // username.
                Device.Type("txtRecoverUsernameNewUsernameCode", SentCode(app.Store, "RESET_USERNAME"));
                Device.Type("txtRecoverUsernameNewUsername", "ana.nueva@correo.test");
                Tap("btnRecoverUsernameNewUsernameFinish");

                Assert.Equal("ana.nueva@correo.test", app.Store.OtpCodes.Last().Contact);
                // Substring(1) drops the first character, so the code is one short and the finish
                // button must stay disabled until the full code is typed.
                Device.Type("txtVeriyUsernameCode", SentCode(app.Store, "RESET_USERNAME").Substring(1));
                Assert.False(Device.GetView("btnVerifyUsernameFinish").Enabled);
                Device.Type("txtVeriyUsernameCode", SentCode(app.Store, "RESET_USERNAME"));
                Tap("btnVerifyUsernameFinish");

                Assert.Equal("LoginActivity", Device.CurrentActivity);
                // The username changed but the password did not, so the old password logs in under
                // the new name.
                LogInHere("ana.nueva@correo.test", "Clave2024*");
                Assert.Equal("Hola Ana", Device.GetView("supplyUserNameTextView").Text);
            }
        }

        /// <summary>
        /// Starts RegisterActivity directly rather than through the home screen, and waits for the
        /// device to go idle before typing. Surname and phone are fixed, and only the
        /// data-protection box is ticked before Next.
        /// </summary>
        static void FillAlternativeForm(string name, string document, string email, string password)
        {
            Device.StartActivity("RegisterActivity");
            Device.WaitIdle();
            Device.Type("RegisterData_FirstnameEditText", name);
            Device.Type("RegisterData_SurnameEditText", "Rojas");
            Device.Type("RegisterData_DocumentNumberEditText", document);
            Device.Type("RegisterData_EmailEditText", email);
            Device.Type("RegisterData_CellphonenumberEditText", "3112223344");
            Device.Type("RegisterData_PasswordEditText", password);
            Device.Type("RegisterData_PasswordConfirmationEditText", password);
            Tap("RegisterData_DataProtectionCheckBox");
            Tap("RegisterData_NextButton");
        }

        [Fact]
        public void TheAlternativeFormCreatesTheAccountWithTheEmailedCodeAndOpensTheSession()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                FillAlternativeForm("Pedro", "80111222", "pedro.rojas@correo.test", "Pedro2024*");
                // The alternative form verifies by e-mail and names the address in its text, and
                // no user exists until the code is entered.
                Assert.Equal("Te enviamos un código de verificación al correo pedro.rojas@correo.test", Device.GetView("register_verification_text").Text);
                Assert.Null(app.Store.UserByLogin("pedro.rojas@correo.test"));

                // This form stores its code under ACTIVATION, a process name of its own.
                Device.Type("register_verification_code", SentCode(app.Store, "ACTIVATION"));
                Tap("RegisterVerification_FinishButton");

                var user = app.Store.UserByLogin("pedro.rojas@correo.test");
                Assert.Equal(("80111222", "Pedro2024*"), (user.NumeroDocumentoIdentidad, user.Password));
                // Activation also leaves a non-null EvvanixId on the stored user.
                Assert.NotNull(user.EvvanixId);
                // The session opens: the private home, through the session check.
                Assert.Equal("HomeActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void TheDocumentEmailAndPhoneOfStepOneShowTheirInlineMessages()
        {
            using (new AppHarness())
            {
                AppHarness.PassOnboarding();
                Tap("btn_register");
                // Each case holds a document type, a number too short for it and the expected
                // inline message, or null when the test only checks that some error appears. For
                // CC, 12345 has five characters, under the six the message names.
                var cases = new[]
                {
                    ("CC", "12345", "La cédula de ciudadanía debe tener entre 6 y 8 o 10 caracteres."),
                    ("CE", "12345", null),
                    ("NIT", "90012345", null),
                    ("NUIP", "123456789", null),
                };
                foreach (var (type, number, message) in cases)
                {
                    Device.Pick("userIdentificationCol", type);
                    Device.Type("etxtConsultUserIdentification", number);
                    // Typing into the e-mail field follows each number, and the document's error
                    // is read only after that.
                    Device.Type("txt_regist_fast_email", "x");
                    string error = Device.GetView("tilRegFastIdentification").Error;
                    Assert.False(string.IsNullOrEmpty(error), type);
                    if (message != null) Assert.Equal(message, error);
                    // Each type then gets a number it accepts: ten digits for NIT, eleven for NUIP
                    // and seven for the rest. For CC, seven lies between six and eight, so the
                    // error clears.
                    Device.Type("etxtConsultUserIdentification", type == "NIT" ? "9001234567" : type == "NUIP" ? "12345678901" : "1234567");
                    Device.Type("txt_regist_fast_email", "x");
                    Assert.True(string.IsNullOrEmpty(Device.GetView("tilRegFastIdentification").Error), type);
                }

                Device.Pick("userIdentificationCol", "CC");
                // An e-mail ending at the @ sign and a six-digit phone each give their own
                // message, and with no valid contact the consult button stays off.
                Device.Type("txt_regist_fast_email", "ana.gomez@");
                Device.Type("txt_reg_fast_phone", "300123");
                Device.Type("etxtConsultUserIdentification", "1234567");
                Assert.Equal("Revisa tu correo, parece que no está correcto.", Device.GetView("tilRegistFastEmail").Error);
                Assert.Equal("Revisa el formato del número Ej: +573001234567", Device.GetView("registration_fast_phone_example").Text);
                Assert.False(Device.GetView("btnConsultar").Enabled);

                // A valid document and one valid contact are enough.
                Device.Pick("phoneidentificationspinner", "Colombia,(+57)");
                // The e-mail keeps its error, yet a valid phone alone turns the consult button on.
                Device.Type("txt_reg_fast_phone", "3001234567");
                Assert.True(Device.GetView("btnConsultar").Enabled);
            }
        }

        [Fact]
        public void APasswordThatBreaksARuleKeepsTheBusinessButtonOff()
        {
            using (new AppHarness())
            {
                OpenAndFillTheBusinessForm();
                AcceptConsents("termsAndConditionCheck", "privacyCheck");

                // Each rejected password differs from the accepted Empresa2024* by one rule: no
                // symbol, no uppercase, no lowercase, no digit, or only seven characters in
                // Em2024*.
                foreach (var weak in new[] { "Empresa2024", "empresa2024*", "EMPRESA2024*", "Empresa*", "Em2024*" })
                {
                    Device.Type("txtCheckInPassword", weak);
                    Device.Type("txtCheckInReenterPassword", weak);
                    Assert.False(Device.GetView("btnCheckInNext").Enabled, weak);
                }

                Device.Type("txtCheckInPassword", "Empresa2024*");
                Device.Type("txtCheckInReenterPassword", "Empresa2024*");
                Assert.True(Device.GetView("btnCheckInNext").Enabled);
                // A confirmation differing by its last character turns the button off again, even
                // though both passwords meet every rule on their own.
                Device.Type("txtCheckInReenterPassword", "Empresa2024+");
                Assert.False(Device.GetView("btnCheckInNext").Enabled);
            }
        }

        [Fact]
        public void LeavingTheTermsWithBackUnticksTheBoxAndKeepsTheBusinessButtonOff()
        {
            using (new AppHarness())
            {
                OpenAndFillTheBusinessForm();
                Device.Type("txtCheckInPassword", "Empresa2024*");
                Device.Type("txtCheckInReenterPassword", "Empresa2024*");
                // Privacy is accepted through its agree button, so only the terms consent is left
                // unticked by Back.
                Tap("privacyCheck");
                Tap("btnAgree");

                Tap("termsAndConditionCheck");
                Device.Back();
                Device.WaitIdle();
                Assert.Equal("CheckInActivity", Device.CurrentActivity);
                // Back from the terms screen returns to the form with the terms box unchecked, so
                // the button stays off despite a valid password.
                Assert.Equal(false, Device.GetView("termsAndConditionCheck").Checked);
                Assert.False(Device.GetView("btnCheckInNext").Enabled);
            }
        }

        [Fact]
        public void AWrongOrExpiredCodeShowsTheAppsMessage()
        {
            using (var app = new AppHarness())
            {
                AppHarness.PassOnboarding();
                Tap("btn_login");
                Tap("btnLoginRecoverPassword");
                Device.Type("txtUsername", "ana.gomez@correo.test");
                Tap("btnEnterUsernameNext");
                // The new password is typed before any code, so the only failing input in each
                // attempt is the code.
                Device.Type("txtRecoverPasswordNewPassword", "Otra2025#");
                Device.Type("txtRecoverPasswordConfirmNewPassword", "Otra2025#");

                // A code that cannot match the sent one: 111111 when the sent code is 000000,
                // otherwise 000000.
                Device.Type("txtRecoverPasswordCode", SentCode(app.Store, "RESET_PASSWORD") == "000000" ? "111111" : "000000");
                Tap("btnRecoverPasswordFinish");
                Assert.Equal(CommonsConstantsCO.MESSAGE_DIALOG_INVALID_OTP, Dialog());
                Tap("btnAcceptActionDismiss");

                // The latest stored code is given an expiry one minute in the past, so typing the
                // correct code now gives the expired message.
                app.Store.OtpCodes.Last().Expires = DateTime.UtcNow.AddMinutes(-1);
                Device.Type("txtRecoverPasswordCode", SentCode(app.Store, "RESET_PASSWORD"));
                Tap("btnRecoverPasswordFinish");
                Assert.Equal(CommonsConstantsCO.MESSAGE_DIALOG_EXPIRED_OTP, Dialog());
                Tap("btnAcceptActionDismiss");
                // The expired message also stays as the code field's inline error after the dialog
                // closes, and the stored password is unchanged.
                Assert.Equal(CommonsConstantsCO.MESSAGE_DIALOG_EXPIRED_OTP, Device.GetView("tilRecoverCode").Error);
                Assert.Equal("Clave2024*", app.Store.UserByLogin("ana.gomez@correo.test").Password);
            }
        }
    }
}
