/*
 * Drives the public services reachable without logging in, each test inside its own AppHarness,
 * and checks the screens against what the test backend's store holds afterwards. Payments go
 * through two helpers in order. PayAtTheGateway ticks debts, walks to the gateway and returns the
 * cart id read from the browser intent. AnswerTheGateway uses that id to act as the browser
 * against the backend, then loads the returned link into the app's web view, which leads to the
 * result screen. The failure-report tests fill a form, attach a photo and follow the ticket; other
 * tests check client-number validation and the help screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Host;
using Xunit;
using static Tests.AppHarness;

namespace Tests
{
    /// <summary>The public services without logging in: paying bills, a failure at home, the client-number help.</summary>
    public class PublicServicesTests
    {
        /// <summary>
        /// Onboards, taps the service's entry, types the client number into that service's own
        /// field and taps its next button; the field and button ids differ between the payment and
        /// failure-report flows.
        /// </summary>
        static void OpenPublicService(string entry, string numberField, string number, string nextButton)
        {
            PassOnboarding();
            Tap(entry);
            Device.Type(numberField, number);
            Tap(nextButton);
        }

        static string Text(string view) => Device.GetView(view).Text;

        /// <summary>The failure form's contact: Carlos Perez, his document, e-mail and phone.</summary>
        static void FillTheFailureForm()
        {
            Device.Type("publicFormInputNameEditText", "Carlos");
            Device.Type("publicFormInputLastnameEditText", "Perez");
            Device.Type("publicFormInputDocumentNumberEditText", "79888777");
            Device.Type("publicFormInputEmailEditText", "carlos.perez@correo.test");
            Device.Type("publicFormInputPhoneEditText", "3109876543");
        }

        /// <summary>Ticks the debts, picks the first method and opens its gateway page; the cart id.</summary>
        static string PayAtTheGateway(params int[] debts)
        {
            // Each number indexes a debt row and every tap toggles its box, so an index passed
            // twice leaves that debt unticked.
            foreach (int debt in debts) Tap("checkboxtoPayCheckBox[" + debt + "]");
            Tap("gotopayButton");
            Tap("paymentRadioButton");
            Tap("gotogatewaypayButton");
            Assert.Equal("PaymentGatewayActivity", Device.CurrentActivity);
            // The gateway opens in the browser, so the cart id is read from the last external
            // intent's PSE link; the capture takes word characters only.
            var browser = Device.ExternalIntents.Last();
            return Regex.Match(browser, @"/gateway/PSE\?cart=(\w+)").Groups[1].Value;
        }

        /// <summary>What the user's browser does on the gateway's page: the pay link, then the return link in the web view.</summary>
        static void AnswerTheGateway(AppHarness app, string cart, string status)
        {
            // Redirects are not followed, so the pay link's response keeps the Location header
            // naming the return link instead of fetching it.
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var page = browser.GetStringAsync(app.Backend.Url + "/gateway/PSE?cart=" + cart).Result;
                // The gateway page must hold exactly one link ending in "=" plus the wanted
                // status, such as "=OK" or "=REJECTED"; otherwise Single throws.
                var pay = Regex.Matches(page, "href=\"([^\"]+)\"").Select(m => m.Groups[1].Value).Single(h => h.EndsWith("=" + status));
                var returnLink = browser.GetAsync(pay).Result.Headers.Location.ToString();
                // The return link is loaded into webView1 as the gateway's redirect would be, and
                // the app moves on to its result screen.
                Device.Navigate("webView1", returnLink);
                Device.WaitIdle();
            }
        }

        [Fact]
        public void PayingTheTickedDebtsAtTheGatewayShowsTheSuccessAndSettlesThem()
        {
            using (var app = new AppHarness())
            {
                // 3005678-7 is supply 3005678 with its check digit after the dash; the store
                // lookups below use the part before the dash.
                OpenPublicService("linear_payment", "supply_number_client_edit", "3005678-7", "validate_supply_payment_next_button");

                Assert.Equal("Kr 15 # 40-22, Bogotá D.C.", Text("supplyUserAddressTextView"));
                Assert.Equal("2 documentos", Text("totalDocumentToPayTextView"));
                // Ticking the first debt totals $77.120. Unticking it brings the total back to $0
                // and turns the pay button off, so the total follows the ticked boxes.
                Tap("checkboxtoPayCheckBox[0]");
                Assert.Equal("Total a pagar: $77.120", Text("totalamounttopayTextView"));
                Tap("checkboxtoPayCheckBox[0]");
                Assert.Equal("Total a pagar: $0", Text("totalamounttopayTextView"));
                Assert.False(Device.GetView("gotopayButton").Enabled);

                // With no box ticked at this point, only the second debt is paid.
                string cart = PayAtTheGateway(1);
                AnswerTheGateway(app, cart, "OK");

                Assert.Equal("PaymentResultActivity", Device.CurrentActivity);
                Assert.Equal("Recibimos el pago de la cuenta 3005678 y te enviaremos el comprobante de pago a tu correo.", Text("successpaymessageText"));
                var supply = app.Store.Supply("3005678");
                // The paid cart is marked PAGADO, invoice 620006 no longer appears among the
                // supply's open accounts, and the first entry of its payment list records 75284.
                Assert.Equal("PAGADO", app.Store.PaymentCarts.Single(c => c.Idcart == cart).Estado);
                Assert.DoesNotContain(supply.CuentasContrato, c => c["NumeroFactura"].ToString() == "620006");
                Assert.Equal("75284", supply.ListaPagos[0]["Monto"].ToString());

                Tap("sumaryButton");
                Assert.Equal("PublicHomeActivity", Device.CurrentActivity);
            }
        }

        [Fact]
        public void APaymentTheGatewayRefusesShowsTheErrorAndLeavesTheDebtOpen()
        {
            using (var app = new AppHarness())
            {
                OpenPublicService("linear_payment", "supply_number_client_edit", "3001234-2", "validate_supply_payment_next_button");
                // The first debt of 3001234 goes to the gateway and is refused; the cart is marked
                // RECHAZADO and both open accounts remain.
                string cart = PayAtTheGateway(0);
                AnswerTheGateway(app, cart, "REJECTED");

                Assert.Equal("PaymentResultActivity", Device.CurrentActivity);
                Assert.True(Device.GetView("errorPayView").Shown);
                Assert.Equal("RECHAZADO", app.Store.PaymentCarts.Single(c => c.Idcart == cart).Estado);
                Assert.Equal(2, app.Store.Supply("3001234").CuentasContrato.Count);
            }
        }

        [Fact]
        public void TheClientNumberMustCarryItsCheckDigitAndBeKnown()
        {
            using (new AppHarness())
            {
                PassOnboarding();
                Tap("linear_payment");
                // The same supply passes as 3001234-2 in other tests, so -5 fails the check digit.
                // The field's error shows before any lookup, and Next stays off.
                Device.Type("supply_number_client_edit", "3001234-5");
                Device.WaitIdle();

                // The client-number field's layout is the screen's only TextInputLayout, as Single
                // requires.
                var field = Device.GetScreen().Activity.Views.Single(v => v.Type == "TextInputLayout");
                Assert.Equal("Revisa el número de cliente, parece que no es correcto.", field.Error);
                Assert.False(Device.GetView("validate_supply_payment_next_button").Enabled);

                // 3000001-9 passes the field's check, so Next runs the backend lookup, which finds
                // no such supply and answers with the generic dialog.
                Device.Type("supply_number_client_edit", "3000001-9");
                Tap("validate_supply_payment_next_button");
                Assert.Equal("No encontramos una cuenta con ese número de cliente. Revísalo e inténtalo de nuevo.",
                    Device.GetScreen().Find("dialog_generic_textview_message").Text);
            }
        }

        [Fact]
        public void ASupplyThatOwesNothingOrHasAPaymentInProcessShowsItsScreen()
        {
            using (new AppHarness())
            {
                // 3009012-0 owes nothing and shows the empty-debts view. 3003456-1 has a payment
                // in process, whose view takes the place of the debt list entirely.
                OpenPublicService("linear_payment", "supply_number_client_edit", "3009012-0", "validate_supply_payment_next_button");
                Assert.True(Device.GetView("emptyDebtsView").Shown);

                Device.Back();
                Device.WaitIdle();
                Device.Type("supply_number_client_edit", "3003456-1");
                Tap("validate_supply_payment_next_button");
                Assert.True(Device.GetView("paymentInProgressView").Shown);
                Assert.Null(Device.GetScreen().Find("debtlistLinearLayout"));
            }
        }

        [Fact]
        public void ReportingAFailureAtHomeOpensATicketThatTheFollowUpThenShows()
        {
            using (var app = new AppHarness())
            {
                // The failure report reuses the client-number step, then opens the contact form.
                OpenPublicService("linear_report", "numberClientEditText", "3001234-2", "nextButton");
                Assert.Equal("PublicFormActivity", Device.CurrentActivity);
                FillTheFailureForm();
                Device.Type("publicFormInputSecondPhoneEditText", "7123456");
                Tap("publicFormNextButton");

                // The ticket check below expects index 1 of the reason list to be stored as
                // sub-type SUBCO001.
                Device.Pick("reasonMaterialSpinner", 1);
                Device.Type("observationEditText", "Sin luz desde las 7");
                Tap("photoLinearLayout");
                Tap("btn_Galery");
                // The inline bytes are written to a temp file, which is handed in as the picked
                // photo after the gallery button; the ticket's attachment must then be non-empty.
                var photo = Path.Combine(Path.GetTempPath(), "failure-photo.png");
                File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
                Device.HandInPhoto(photo);
                Device.WaitIdle();
                Tap("nextButton");

                // The ticket is found in the store by supply number, and the summary must show its
                // number.
                var ticket = app.Store.FailureTickets.Single(t => t.NumeroSuministro == "3001234");
                Assert.Equal("PublicSummaryActivity", Device.CurrentActivity);
                Assert.Equal("Número de caso: " + ticket.NumeroTicket, Text("numberCaseTextView"));
                Assert.Equal(("SUBCO001", "Sin luz desde las 7", "Carlos"), (ticket.SolicitudSubTipo, ticket.Nota, ticket.Nombre));
                Assert.NotEmpty(ticket.ArchivoAdjunto);

                // Reporting again for the same supply now opens the follow-up screen for the open
                // ticket instead of a new form, with the step-four value shown.
                Tap("resumeButton");
                Tap("linear_report");
                Device.Type("numberClientEditText", "3001234-2");
                Tap("nextButton");
                Assert.Equal("FailureAtHomeActivity", Device.CurrentActivity);
                Assert.Equal("Número de ticket: " + ticket.NumeroTicket, Text("lblSubtitleFailureAtHome"));
                Assert.True(Device.GetView("labelValueStepFour").Shown);
            }
        }

        [Fact]
        public void TheFailureFormOpenedAgainShowsTheSavedDocumentNumber()
        {
            using (new AppHarness())
            {
                OpenPublicService("linear_report", "numberClientEditText", "3001234-2", "nextButton");
                FillTheFailureForm();
                Tap("publicFormNextButton");

                // Back to the client number, then on again: a new form, filled from what was saved.
                Device.Back();
                Device.WaitIdle();
                Device.Back();
                Device.WaitIdle();
                Tap("nextButton");
                Assert.Equal("PublicFormActivity", Device.CurrentActivity);
                Assert.Equal("Carlos", Text("publicFormInputNameEditText"));
                Assert.Equal("79888777", Text("publicFormInputDocumentNumberEditText"));
                // Because the saved fields refill the form, Next is on without typing anything.
                Assert.True(Device.GetView("publicFormNextButton").Enabled);
            }
        }

        [Fact]
        public void TheFailureFormRefusesANameWithDigitsAndAnEmptyObservation()
        {
            using (new AppHarness())
            {
                OpenPublicService("linear_report", "numberClientEditText", "3001234-2", "nextButton");
                // A digit in the first name fails at once; the name field's layout is the first
                // TextInputLayout on the screen.
                Device.Type("publicFormInputNameEditText", "Carlos2");
                Device.WaitIdle();
                var name = Device.GetScreen().Activity.Views.First(v => v.Type == "TextInputLayout");
                Assert.Equal("Ingresa tu nombre, solo con letras.", name.Error);
                Assert.False(Device.GetView("publicFormNextButton").Enabled);

                // Valid contact data then opens the reason step.
                FillTheFailureForm();
                Tap("publicFormNextButton");
                Device.Pick("reasonMaterialSpinner", 2);
                Device.Type("observationEditText", "Se va y vuelve");
                // The observation is required: any text turns Next on, and clearing the text turns
                // it off again.
                Assert.True(Device.GetView("nextButton").Enabled);
                Device.Type("observationEditText", "");
                Assert.False(Device.GetView("nextButton").Enabled);
            }
        }

        [Fact]
        public void TheClientNumberHelpExplainsWhereToFindItAndTheSearchOpensTheBrowser()
        {
            using (new AppHarness())
            {
                PassOnboarding();
                Tap("linear_report");
                // The help link by the client-number field opens a screen that says where the
                // number is printed on the bill.
                Tap("numberClientLinearLayout");

                Assert.Equal("ClientHelpActivity", Device.CurrentActivity);
                Assert.Contains(Device.GetScreen().Activity.Views, v => v.Text != null && v.Text.StartsWith("Tu número de cliente está en la parte superior de tu factura"));

                Device.Back();
                Device.WaitIdle();
                // Back on the client-number screen, the search button sends the user to an
                // external lookup page in the browser.
                Tap("searchButton");
                Assert.Equal("ValidateSupplyActivity", Device.CurrentActivity);
                Assert.Contains("accountlookup.example", Device.ExternalIntents.Last());
            }
        }
    }
}
