/*
 * Loads the chosen payment method's button URL in a JavaScript-enabled web view. It does so only
 * when the device is connected and the method extra was present; otherwise it shows the
 * no-connection dialog. The nested web view client watches every page start. The first page on the
 * payment host ends the flow: it tracks the outcome, opens the result screen with the cart id and
 * finishes this activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Response.Payment_method.Retrieve;
using Newtonsoft.Json;
using Plugin.Connectivity;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentResponse;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentGateway
{
    /// <summary>
    /// Opens the chosen payment method's page in the screen's web view. When the gateway sends
    /// the user back to the payment host, the result screen opens with the outcome. Portrait only.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentGatewayActivity : BaseActivity
    {
        /// <summary>
        /// Deserialized from the PAYMENT_METHOD_URL extra. It stays null when the extra is missing,
        /// which sends OnCreate to the dialog branch.
        /// </summary>
        private Url paymentMethod;
        private string cartId;
        private string userDebts;
        private string userEmail;

        public override int ProvideLayoutId() => Resource.Layout.activity_private_payment_gateway;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            GetExtras();

            WebView webView = FindViewById<WebView>(Resource.Id.webViewPaymentGateway);
            // GetExtras must have run already, so the client receives the cart id.
            webView.SetWebViewClient(new ExtendWebViewClient(this, cartId));
            webView.Settings.JavaScriptEnabled = true;

            // Without a connection or a payment method, the dialog is shown and the web view stays
            // empty.
            if (CrossConnectivity.Current.IsConnected && paymentMethod != null)
            {
                webView.LoadUrl(paymentMethod.Btn_url);
            }
            else
            {
                MessageActionDismissDialog.ViewDialog(this, CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on each resume, so coming back to this screen counts again.
            SendAnalyticsScreen(this, "Pago - Pasarela de pago");
        }

        /// <summary>
        /// PAYMENT_METHOD_URL holds the chosen Url as JSON and PAYMENT_METHOD the cart id.
        /// </summary>
        private void GetExtras()
        {
            var bundle = Intent.Extras;
            if (bundle == null)
            {
                // With no extras every field stays null, so OnCreate shows the no-connection
                // dialog.
                return;
            }

            if (bundle.ContainsKey("PAYMENT_METHOD_URL"))
            {
                paymentMethod = JsonConvert.DeserializeObject<Url>(bundle.GetString("PAYMENT_METHOD_URL"));
            }
            if (bundle.ContainsKey("PAYMENT_METHOD"))
            {
                cartId = bundle.GetString("PAYMENT_METHOD");
            }
            if (bundle.ContainsKey("USER_DEBTS"))
            {
                userDebts = bundle.GetString("USER_DEBTS");
            }
            if (bundle.ContainsKey("USER_EMAIL"))
            {
                userEmail = bundle.GetString("USER_EMAIL");
            }
        }

        internal class ExtendWebViewClient : WebViewClient
        {
            private readonly Activity activity;
            private readonly string cartId;
            /// <summary>
            /// Page starts can fire more than once for one redirect chain; this flag keeps the
            /// result screen from opening twice.
            /// </summary>
            private bool resultShown;

            public ExtendWebViewClient(Activity activity, string cartId)
            {
                this.activity = activity;
                this.cartId = cartId;
            }

            /// <summary>
            /// A page on the payment host with "transaction_status=OK" is a paid cart; any other
            /// page on that host is a failed payment. The result opens only once.
            /// </summary>
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                if (resultShown || url == null || !url.Contains("utility-payments.example"))
                {
                    return;
                }

                // The flag is set before the new activity starts, so a page start that fires
                // meanwhile returns early.
                resultShown = true;
                // A return URL containing "transaction_status=OK" is a success. One with, say,
                // "transaction_status=REJECTED" falls to the failure branch.
                bool success = url.Contains("transaction_status=OK");
                if (success)
                {
                    AdobeHelper.TrackPaymentStep_OK_KO(true, "payment-ok");
                }
                else
                {
                    AdobeHelper.TrackPaymentPrivateZoneStepKO(true, "app:co:payment:payment:stepKO");
                }

                Intent intent = new Intent(activity, typeof(PaymentResultActivity));
                // The result screen compares this value with its own SUCCESS_PAY and ERROR_PAY
                // constants. The cart id becomes the transaction id for its voucher link.
                intent.PutExtra("USER_PAY_RESULT", success ? PaymentResultActivity.SUCCESS_PAY : PaymentResultActivity.ERROR_PAY);
                intent.PutExtra("USER_TRANSACTION_ID", cartId);
                activity.StartActivity(intent);
                // The gateway is finished, so back from the result cannot return to the payment
                // page.
                activity.Finish();
            }
        }
    }
}
