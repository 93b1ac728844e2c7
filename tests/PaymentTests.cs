/*
 * UI tests for paying debts: ticking debts and paying at a gateway, issuing a payment coupon, and
 * requesting an agreement or a due-date extension. The helpers log in themselves and walk to the
 * screen under test, so each test with one harness calls exactly one of them or logs in directly.
 * PayAtTheGateway reads the cart the app has just created from the harness's store and returns
 * through the gateway with a given status. The tests then check both the result screen and what
 * the store recorded. Amounts appear twice: as plain integers in the store and dot-grouped with a
 * "$" on screen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Android.Host;
using Xunit;

namespace Tests
{
    public class PaymentTests
    {
        /// <summary>From the summary's "Pagar", ticks the debt and asks for the payment methods.</summary>
        static void TickTheDebtAndChooseToPay()
        {
            // Logs in itself, so callers must not log in first.
            AppHarness.LogIn();
            Device.Click("btnHomeConsumptionBtnPay");
            Device.WaitIdle();
            // Ticks the debt on the list. With nothing ticked, gotopayButton stays off, as a test
            // below shows.
            Device.Click("checkboxtoPayCheckBox");
            Device.Click("gotopayButton");
            Device.WaitIdle();
        }

        /// <summary>Pays the ticked debt with the first method: the gateway's page, then its return link with the status.</summary>
        static void PayAtTheGateway(AppHarness app, string status)
        {
            TickTheDebtAndChooseToPay();
            Device.Click("payment_method_radio_button");
            Device.Click("btn_detail_invoice");
            Device.WaitIdle();
            // Read only after WaitIdle, once choosing the method has created the cart. The last
            // cart in the store is taken as that one.
            string cart = app.Store.PaymentCarts.Last().Idcart;
            // The web view's text is its address, which must be the gateway path carrying this
            // cart.
            Assert.Equal(app.Backend.Url + "/gateway/PSE?cart=" + cart, Device.GetView("webViewPaymentGateway").Text);

            // Loads the return address, with the cart and the status, into the web view the way
            // the gateway would send the user back.
            Device.Navigate("webViewPaymentGateway", app.Backend.Url + "/gateway/utility-payments.example/response?cart=" + cart + "&transaction_status=" + status);
            Device.WaitIdle();
        }

        /// <summary>From the payment tab, one of its options for the supply at that place of the list.</summary>
        static void OpenPaymentOption(string option, int supply)
        {
            AppHarness.LogIn();
            Device.Click("navigation_menu_payment");
            // option is the id of the payment tab's entry. supply is the zero-based row in the
            // list that follows, with 0 for 3001234 and 1 for 3005678.
            Device.Click(option);
            Device.WaitIdle();
            Device.Click("supply_item_button_select[" + supply + "]");
            Device.WaitIdle();
        }

        static string Date(string isoDate)
        {
            // Turns the store's yyyy-MM-dd into the dd/MM/yyyy the screens show. ParseExact throws
            // on any other form.
            return DateTime.ParseExact(isoDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void PayingTheTickedDebtAtTheGatewayShowsTheSuccessAndPaysItInTheStore()
        {
            using (var app = new AppHarness())
            {
                PayAtTheGateway(app, "OK");

                Assert.Equal("PaymentResultActivity", Device.CurrentActivity);
                Assert.Equal("Recibimos el pago de la cuenta 3001234", Device.GetView("pay_success_text").Text);
                // An OK return must mark the cart PAGADO and leave the supply with no open debts.
                Assert.Equal("PAGADO", app.Store.PaymentCarts.Last().Estado);
                Assert.Empty(app.Store.Supply("3001234").CuentasContrato);

                Device.Click("backToResumeBtn");
                Device.WaitIdle();
                // StartsWith is used because the no-debt label carries more text after these
                // words.
                Assert.StartsWith("Sin deuda", Device.GetView("lblHomeConsumptionNotDebt").Text);
            }
        }

        [Fact]
        public void TickingTheDebtMovesTheTotalAndNoneTickedKeepsThePayButtonOff()
        {
            using (new AppHarness())
            {
                AppHarness.LogIn();
                Device.Click("btnHomeConsumptionBtnPay");
                Device.WaitIdle();
                // Nothing is ticked at first, so the total is $0 and pay is off. Each tick then
                // moves the debt into or out of the total.
                Assert.Equal("Total a pagar: $0", Device.GetView("totalamounttopayTextView").Text);
                Assert.False(Device.GetView("gotopayButton").Enabled);

                Device.Click("checkboxtoPayCheckBox");
                Assert.Equal("Total a pagar: $110.780", Device.GetView("totalamounttopayTextView").Text);
                Assert.True(Device.GetView("gotopayButton").Enabled);

                Device.Click("checkboxtoPayCheckBox");
                Assert.Equal("Total a pagar: $0", Device.GetView("totalamounttopayTextView").Text);
                Assert.False(Device.GetView("gotopayButton").Enabled);
            }
        }

        [Fact]
        public void ARefusedGatewayReturnShowsTheErrorAndPaysNothing()
        {
            using (var app = new AppHarness())
            {
                PayAtTheGateway(app, "REJECTED");

                Assert.Equal("PaymentResultActivity", Device.CurrentActivity);
                Assert.True(Device.GetView("error_payment_view").Shown);
                // A refused return marks the cart RECHAZADO and leaves both open debts in place.
                Assert.Equal("RECHAZADO", app.Store.PaymentCarts.Last().Estado);
                Assert.Equal(2, app.Store.Supply("3001234").CuentasContrato.Count);
            }
        }

        [Fact]
        public void TheCouponOfTheTickedChargesIsIssuedThenOpenedAndShared()
        {
            using (var app = new AppHarness())
            {
                AppHarness.LogIn();
                Device.Click("btnHomeConsumptionOpenInvoice");
                Device.WaitIdle();
                Assert.Equal("Energía", Device.GetView("mTxtService").Text);
                // The coupon cannot be created until a charge is ticked.
                Assert.False(Device.GetView("createPaymentBtn").Enabled);

                Device.Click("checkBox");
                Device.Click("createPaymentBtn");
                Device.WaitIdle();

                var receipt = app.Store.PaymentReceipts.Single();
                // Ticking issues a single receipt for 100980 that covers only that one charge.
                Assert.Equal("100980", receipt.Total);
                Assert.Equal(new[] { "6100060001001" }, receipt.Cargos);
                Assert.Equal("Comprobante", Device.GetView("barcodeDocumentTypeTextView").Text);
                Assert.Equal(receipt.NumeroComprobante, Device.GetView("barcodeBillNumberTextView").Text);
                Assert.Equal("$100.980", Device.GetView("barcodeValueTextView").Text);
                // The reference shown on screen is the part of the barcode text between the (8020)
                // and (3900) markers.
                string reference = receipt.CodigoBarrasEAN.Split("(8020)")[1].Split("(3900)")[0];
                Assert.Equal(reference, Device.GetView("barcodeReferenceTextView").Text);

                Device.Click("textDownloadInvoice");
                Device.WaitIdle();
                string pdf = File.ReadAllText(Device.OpenedFiles.Single(), Encoding.Latin1);
                Assert.Contains("Total a pagar: $ 100980", pdf);
                // In PDF text strings, parentheses are written as \( and \), so the barcode text
                // is escaped the same way before searching the file.
                Assert.Contains(receipt.CodigoBarrasEAN.Replace("(", "\\(").Replace(")", "\\)"), pdf);

                Device.Click("textShareInvoice");
                Device.WaitIdle();
                // Sharing hands the PDF out through a SEND intent typed application/pdf.
                Assert.Contains("act=android.intent.action.SEND typ=application/pdf", Device.ExternalIntents.Last());
            }
        }

        [Fact]
        public void AnAgreementWithBothConsentsTickedIsApprovedAndKept()
        {
            using (var app = new AppHarness())
            {
                OpenPaymentOption("digitalAgreementsRelativeLayout", 1);
                Device.Click("requestInfoAcceptButton");
                // The third instalment option sets 3 quotas of 47100, shown with dot grouping and
                // two decimals.
                Device.Click("gridItemButton[2]");
                Assert.Equal("3", Device.GetView("lbl_number_quotas").Text);
                Assert.Equal("$ 47.100,00", Device.GetView("lbl_quota_value").Text);

                Device.Click("checkTerms");
                // Both consents are needed: terms alone leave the request off, and the risk-check
                // box then turns it on.
                Assert.False(Device.GetView("requestAgreementButton").Enabled);
                Device.Click("checkCentralRisk");
                Assert.True(Device.GetView("requestAgreementButton").Enabled);

                Device.Click("requestAgreementButton");
                Device.WaitIdle();

                var agreement = app.Store.Agreements.Single();
                // The approved agreement is kept in the store with the chosen quotas and amount as
                // text.
                Assert.Equal(("3005678", "3", "47100", "Aprobado"), (agreement.NumeroSuministro, agreement.NumeroCuotas, agreement.ValorCuota, agreement.Estado));
                Assert.Equal("ApprovedAgreementActivity", Device.CurrentActivity);
                Assert.Equal("Convenio Nº " + agreement.NumeroConvenio, Device.GetView("agreementSuccessProcessTextView").Text);

                // The initial fee is then the supply's one debt to pay.
                Assert.Equal(agreement.CuotaInicial, app.Store.Supply("3005678").CuentasContrato.Single()["MontoAbierto"].ToString());
                Device.Click("payFeeInSummaryButton");
                Device.WaitIdle();
                Device.Click("checkboxtoPayCheckBox");
                // The initial fee of 15240 is then the whole amount to pay once its debt is
                // ticked.
                Assert.Equal("Total a pagar: $15.240", Device.GetView("totalamounttopayTextView").Text);
            }
        }

        [Fact]
        public void ASupplyWithNothingOverdueGetsNoAgreement()
        {
            using (var app = new AppHarness())
            {
                OpenPaymentOption("digitalAgreementsRelativeLayout", 0);

                // The first supply has nothing overdue, so the refusal screen opens instead of the
                // agreement and nothing is stored.
                Assert.Equal("AlertAgreementActivity", Device.CurrentActivity);
                Assert.Equal("No pudimos generar tu convenio", Device.GetView("titleAgreementNotAllowedTextView").Text);
                Assert.Empty(app.Store.Agreements);
            }
        }

        [Fact]
        public void AnExtensionWithinTheAllowedDaysIsApprovedAndMovesTheDueDate()
        {
            using (var app = new AppHarness())
            {
                OpenPaymentOption("atsRelativeLayout", 0);
                string dueDate = app.Store.Supply("3001234").CuentasContrato[0]["FechaVencimiento"].ToString();
                // The extension screen starts from the first open debt's due date, shown as
                // dd/MM/yyyy.
                Assert.Equal(Date(dueDate), Device.GetView("ats_payment_date").Text);
                Assert.Equal("$110.780", Device.GetView("atsTotalDebtTextView").Text);
                var invoice = app.Store.Supply("3001234").ListaFacturas[0];
                // The expected second due date is the invoice's current one plus the same 10 days,
                // computed before the request changes it.
                string secondDate = DateTime.ParseExact(invoice["FechaSegundoVencimiento"].ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(10).ToString("yyyy-MM-dd");

                Device.Pick("atsNewDateSpinner", "Plazo: 10");
                Device.Click("button_agree_ats");
                Device.WaitIdle();

                var extension = app.Store.AtsRequests.Single();
                string newDate = DateTime.ParseExact(dueDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(10).ToString("yyyy-MM-dd");
                // The request records the old due date and the new one, 10 days later.
                Assert.Equal((dueDate, newDate), (extension.FechaInicial, extension.FechaFinal));
                // Every open debt must carry the new due date, and the first invoice must have
                // both its due dates moved by 10 days.
                Assert.All(app.Store.Supply("3001234").CuentasContrato, d => Assert.Equal(newDate, d["FechaVencimiento"].ToString()));
                Assert.Equal((newDate, secondDate), (invoice["FechaVencimiento"].ToString(), invoice["FechaSegundoVencimiento"].ToString()));
                Assert.Equal(Date(newDate), Device.GetView("atsApprovedPaymentDate").Text);
                Assert.Equal("Solicitud Nº " + extension.NumeroCaso, Device.GetView("atsApprovedCase").Text);
            }
        }

        [Fact]
        public void AnExtensionTheRulesRefuseIsNotGranted()
        {
            // Too many days: the disapproved step.
            using (var app = new AppHarness())
            {
                OpenPaymentOption("atsRelativeLayout", 0);
                // A 15-day term is more than the rules allow, so the disapproved screen shows and
                // no request is stored.
                Device.Pick("atsNewDateSpinner", "Plazo: 15");
                Device.Click("button_agree_ats");
                Device.WaitIdle();

                Assert.Equal("Solicitud no aprobada", Device.GetView("ats_disapproved_title").Text);
                Assert.Empty(app.Store.AtsRequests);
            }

            // An overdue invoice: the check says so and no request is offered.
            using (new AppHarness())
            {
                OpenPaymentOption("atsRelativeLayout", 1);

                Assert.True(Device.GetView("atsMessageTitleTextView").Shown);
                // For the overdue supply, no request button is on the screen at all.
                Assert.Null(Device.GetScreen().Find("button_agree_ats"));
            }
        }
    }
}
