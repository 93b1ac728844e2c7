using System.Linq;
using Android.Host;
using Xunit;

namespace Tests
{
    public class PaymentTests
    {
        /// <summary>From the summary's "Pagar" to the payment gateway's page for the cart of the ticked debts; returns the cart's id.</summary>
        static string PayFromTheSummary(AppHarness app)
        {
            AppHarness.LogIn();
            Device.Click("btnHomeConsumptionBtnPay");
            Device.WaitIdle();
            Device.Click("checkboxtoPayCheckBox");
            Device.Click("gotopayButton");
            Device.WaitIdle();
            Device.Click("payment_method_radio_button");
            Device.Click("btn_detail_invoice");
            Device.WaitIdle();
            return app.Store.PaymentCarts.Last().Idcart;
        }

        static void ReturnFromTheGateway(AppHarness app, string cart, string status)
        {
            Device.Navigate("webViewPaymentGateway", app.Backend.Url + "/gateway/utility-payments.example/response?cart=" + cart + "&transaction_status=" + status);
            Device.WaitIdle();
        }

        [Fact]
        public void PayingTheTickedDebtsAtTheGatewayShowsTheSuccessAndPaysThemInTheStore()
        {
            using (var app = new AppHarness())
            {
                string cart = PayFromTheSummary(app);
                Assert.Equal("PaymentGatewayActivity", Device.CurrentActivity);
                Assert.Equal(app.Backend.Url + "/gateway/PSE?cart=" + cart, Device.GetView("webViewPaymentGateway").Text);

                ReturnFromTheGateway(app, cart, "OK");

                Assert.Equal("PaymentResultActivity", Device.CurrentActivity);
                Assert.Equal("Recibimos el pago de la cuenta 3001234", Device.GetView("pay_success_text").Text);
                var supply = app.Store.Supply("3001234");
                Assert.Empty(supply.CuentasContrato);
                Assert.Equal("PAGADO", app.Store.PaymentCarts.Last().Estado);

                Device.Click("backToResumeBtn");
                Device.WaitIdle();
                System.Console.WriteLine(string.Join("\n", Device.Crashes));
                System.Console.WriteLine(Device.GetScreen());
                Assert.NotNull(Device.GetScreen().Find("llHomeConsumptionInfoNotDebtSupply"));
            }
        }
    }
}
