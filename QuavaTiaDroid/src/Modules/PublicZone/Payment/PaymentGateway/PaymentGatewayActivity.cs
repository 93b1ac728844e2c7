/*
 * Opens an external payment page for the chosen payment method, and maps a gateway return URL to
 * the success or error result screen. OnCreate first reads the intent extras and gives copies of
 * them to an ExtendWebViewClient attached to the layout's WebView. Only then, when online and a
 * payment URL was supplied, does it start an ActionView intent on that URL. The client reacts only
 * to navigations inside this WebView. When a started page's URL names the gateway host, the query
 * decides which PaymentResultActivity screen opens, carrying the supply data and cart id along.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossViewControllers;
using Data.models.Response.Payment_method.Retrieve;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Payment.PaymentResponse;
using QuavaTia.Droid.Modules.Utils;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentGateway
{
    /// <summary>
    /// Keyboard and screen-size changes are handled without recreating the activity, so OnCreate,
    /// and with it the external payment intent, does not run again on those changes.
    /// </summary>
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize,
              ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
             )]
    public class PaymentGatewayActivity : BaseActivity
    {

        /// <summary>
        /// These fields are set only by GetExtras. A field whose extra key is absent stays null and
        /// is passed on to the WebView client as null.
        /// </summary>
        private string userDebts;
        private Url paymentMethod;
        private GetPaymentMethodsResponse paymentMethodsResponse;
        private string paymentMethodsResponseCartId;
        private string userAddress;
        private string userSupplyNumber;
        private string userEmail;

        private string supplyNumber;
        private string supplyAddress;
        private string supplyMunicipality;

        private LoadingDialog loadingDialog;
        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_payment_gateway;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            // Must run before the client is built below, because the client stores its own copies
            // of these values at construction and does not see later changes to the fields.
            GetExtras();

            loadingDialog = new LoadingDialog(this);
            loadingDialog.ShowDialog();

            WebView myWebView = (WebView)FindViewById(Resource.Id.webView1);
            myWebView.SetWebViewClient(new ExtendWebViewClient(this, userDebts, paymentMethod, paymentMethodsResponseCartId, userAddress,supplyNumber,supplyAddress,supplyMunicipality,userEmail));

            WebSettings settings = myWebView.Settings;
            // Pages loaded in this WebView run without JavaScript.
            settings.JavaScriptEnabled = false;

            // The intent starts only when the connectivity plugin reports a connection and a
            // PAYMENT_METHOD_URL extra was present. In every other case, offline or no URL, the
            // no-connection message dialog is shown instead.
            if ((CrossConnectivity.Current.IsConnected) && paymentMethod != null)
            {
                // Btn_url is parsed as is. ActionView lets the system pick an app that handles the
                // URI, so the payment page opens outside this WebView.
                var uri = Android.Net.Uri.Parse(paymentMethod.Btn_url);
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
            else
            {
                MessageActionDismissDialog.ViewDialog(this, CommonsConstantsCO.MESSAGE_DIALOG_WITHOUTCONNECTION);
            }



            // Reached on both branches, so the dialog shown above is always hidden before OnCreate
            // returns.
            loadingDialog.HideDialog();

        }

        /// <summary>
        /// Reads each extra only when its key exists. PAYMENT_METHOD_URL holds JSON that
        /// JsonConvert turns into a Url object; malformed JSON makes it throw and fail OnCreate.
        /// The other keys are plain strings, and the PAYMENT_METHOD value is kept as the cart id
        /// later forwarded as USER_TRANSACTION_ID.
        /// </summary>
        private void GetExtras()
        {
            var bundle = Intent.Extras;
            if (bundle != null)
            {
                if (bundle.ContainsKey("PAYMENT_METHOD_URL"))
                {
                    paymentMethod = JsonConvert.DeserializeObject<Url>(Intent.Extras.GetString("PAYMENT_METHOD_URL"));
                }

                if (bundle.ContainsKey("PAYMENT_METHOD"))
                {
                    paymentMethodsResponseCartId = Intent.Extras.GetString("PAYMENT_METHOD");
                }

                if (bundle.ContainsKey("USER_DEBTS"))
                {
                    userDebts = Intent.Extras.GetString("USER_DEBTS");
                }

                if (bundle.ContainsKey("USER_EMAIL"))
                {
                    userEmail = Intent.Extras.GetString("USER_EMAIL");
                }

                if (bundle.ContainsKey("SUPPLY_NUMBER"))
                {
                    supplyNumber = Intent.Extras.GetString("SUPPLY_NUMBER");
                }

                if (bundle.ContainsKey("SUPPLY_ADDRESS"))
                {
                    supplyAddress = Intent.Extras.GetString("SUPPLY_ADDRESS");
                }

                if (bundle.ContainsKey("SUPPLY_MUNICIPALITY"))
                {
                    supplyMunicipality = Intent.Extras.GetString("SUPPLY_MUNICIPALITY");
                }
            }
        }


        protected override void OnDestroy()
        {


            base.OnDestroy();

        }


        /// <summary>
        /// WebViewClient that keeps the activity and the payment data it needs to build result
        /// intents. Its fields are assigned only in the constructor.
        /// </summary>
        internal class ExtendWebViewClient : WebViewClient
        {
            private Activity activity;
            private string userDebts;
            private Url paymentMethod;
            private GetPaymentMethodsResponse paymentMethodsResponse;
            private string paymentMethodsResponseCartId;
            private string userAddress;
            private string supplyNumber;
            private string supplyAddress;
            private string supplyMunicipality;

            private string userEmail;

            public ExtendWebViewClient(Activity activity, string userDebts, Url paymentMethod, string paymentMethodsResponseCartId, string userAddress,string supplyNumber,string supplyAddress,string supplyMunicipality,string userEmail)
            {
                this.activity = activity;
                this.userDebts = userDebts;
                this.paymentMethod = paymentMethod;
                this.paymentMethodsResponseCartId = paymentMethodsResponseCartId;
                this.userAddress = userAddress;
                this.supplyNumber = supplyNumber;
                this.supplyAddress = supplyAddress;
                this.supplyMunicipality = supplyMunicipality;
                this.userEmail = userEmail;

            }

            public async override void OnPageFinished(WebView view, string url)
            {
                if (url.Contains("utility-payments.example"))
                {
                }
            }

            /// <summary>
            /// Runs at each navigation start; a URL containing the gateway host is treated as the
            /// return page. Both tests are plain substring checks on the whole URL. For example, a
            /// URL on that host ending in ?transaction_status=OK opens the success screen and
            /// tracks the OK step. One with transaction_status=KO, or no status at all, opens the
            /// error screen and tracks the KO step. URLs on other hosts are ignored.
            /// </summary>
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                if (url.Contains("utility-payments.example"))
                {
                    if (url.Contains("transaction_status=OK"))
                    {
                        GoToSuccesScreen(userEmail, supplyNumber, supplyAddress, supplyMunicipality, userAddress);
                        AdobeHelper.TrackPaymentPublicZoneStepOK(true, "app:co:prelogin-home:payment-stepOK");

                    }
                    else
                    {
                        GoToErrorScreen(userEmail,supplyNumber,supplyAddress, supplyMunicipality, userAddress);
                        AdobeHelper.TrackPaymentPublicZoneStepKO(true, "app:co:prelogin-home:payment-stepKO");

                    }
                }
            }

            /// <summary>
            /// Starts PaymentResultActivity from the stored activity with USER_PAY_RESULT set to
            /// SUCCESS_PAY, plus the email, the cart id as USER_TRANSACTION_ID and the three supply
            /// values.
            /// </summary>
            private void GoToSuccesScreen(string email,string supplyNumber,string supplyAddress, string supplyMunicipality, string userAddress)
            {
                Intent goToSuccesScreen = new Intent(activity, typeof(PaymentResultActivity));
                goToSuccesScreen.PutExtra("USER_PAY_RESULT", "SUCCESS_PAY");
                goToSuccesScreen.PutExtra("USER_EMAIL", email);
                goToSuccesScreen.PutExtra("USER_TRANSACTION_ID", paymentMethodsResponseCartId);
                goToSuccesScreen.PutExtra("SUPPLY_NUMBER", supplyNumber);
                goToSuccesScreen.PutExtra("SUPPLY_ADDRESS", supplyAddress);
                goToSuccesScreen.PutExtra("SUPPLY_MUNICIPALITY", supplyMunicipality);

                activity.StartActivity(goToSuccesScreen);
            }

            /// <summary>
            /// Same target screen with USER_PAY_RESULT set to ERROR_PAY, the cart id as
            /// USER_TRANSACTION_ID and the three supply values.
            /// </summary>
            private void GoToErrorScreen(string email,string supplyNumber,string supplyAddress, string supplyMunicipality, string userAddress)
            {
                Intent goToErrorScreen = new Intent(activity, typeof(PaymentResultActivity));
                goToErrorScreen.PutExtra("USER_PAY_RESULT", "ERROR_PAY");
                goToErrorScreen.PutExtra("USER_TRANSACTION_ID", paymentMethodsResponseCartId);
                goToErrorScreen.PutExtra("SUPPLY_NUMBER", supplyNumber);
                goToErrorScreen.PutExtra("SUPPLY_ADDRESS", supplyAddress);
                goToErrorScreen.PutExtra("SUPPLY_MUNICIPALITY", supplyMunicipality);

                activity.StartActivity(goToErrorScreen);
            }
        }

    }
}
