/*
 * Shows the result of a public-zone payment from the USER_PAY_RESULT extra, together with the
 * supply's client number and address. OnCreate reads the extras and hands them to
 * PaymentResultPresenter, which formats the supply data and calls back ShowSuccessResult or
 * ShowFailResult. The summary button, the back control and the system back key all call
 * GoToSumaryScreen, which records an analytics event and returns to PublicHomeActivity. On
 * success, a voucher button opens the receipt for the transaction id in an external viewer.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using QuavaTia.Droid.Modules.PublicZone.PublicHome;
using QuavaTia.Droid.Modules.Utils;
using System;
using Core = QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentResponse
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentResultActivity : Core.BaseActivity, IPaymentResult
    {
        public const string EMPTY_DEBTS = "EMPTY_DEBTS";
        /// <summary>
        /// ERROR_PAY and SUCCESS_PAY hold the same strings that PaymentResultPresenter switches on.
        /// </summary>
        public const string ERROR_PAY = "ERROR_PAY";
        public const string SUCCESS_PAY = "SUCCESS_PAY";
        private const string SPACE = " ";

        string supplyNumber;
        string supplyAddress;
        string supplyMunicipality;

        LinearLayout backLinearLayout;
        TextView titleTextView;
        CardView supplyInfoCardView;
        TextView supplyUserAddressTextView;
        TextView supplyClientNumberTextView;

        string payResult;
        string userEmail;
        private string userTransactionId;
        TextView appBarTitle;
        TextView addresText;
        TextView clientNumberText;
        Button sumaryButton;
        TextView successPayMessageText;
        Button successPaySeeVoucherButton;
        LinearLayout succesPayView;
        LinearLayout errorPayView;

        LoadingDialog loadingDialog;
        PaymentResultPresenter paymentResultPresenter;

        /// <summary>
        /// Set only by ShowSuccessResult or ShowFailResult. They stay null when neither runs, and
        /// GoToSumaryScreen sends them as they are.
        /// </summary>
        string AnalyticsScreenID;
        string AnalyticsPreviousAction;

        public override int ProvideLayoutId() => Resource.Layout.activity_payment_result;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The dialog and the presenter are created first because ExecuteResultTask makes the
            // presenter call ShowLoadingDialog at once. FindViews runs before SetTitle and
            // SetEvents, and the extras are read before the presenter uses them.
            loadingDialog = new LoadingDialog(this);
            paymentResultPresenter = new PaymentResultPresenter(this);

            SetContentView(ProvideLayoutId());
            FindViews();
            GetExtras();
            SetTitle();
            SetEvents();
            ExecuteResultTask();
        }

        private void SetTitle()
        {
            // The back control is hidden, but SetEvents still attaches its click handler.
            backLinearLayout.Visibility = ViewStates.Gone;
            titleTextView.Text = Resources.GetString(Resource.String.debt_payment_title);
        }

        private void SetEvents()
        {
            backLinearLayout.Click += delegate
            {
                GoToSumaryScreen();
            };

            sumaryButton.Click += delegate
            {
                GoToSumaryScreen();
            };

            // The transaction id is appended to the receipt address, and a null id adds nothing to
            // the string. ActionView hands the address to whichever app handles it.
            successPaySeeVoucherButton.Click += delegate
            {
                SendAnalyticsEvent("Pago_público", "Tap", "Ver comprobante");
                String URL = "https://rdd.utility.example/btnRDD/webservices/comprobante?transaction_id=" + userTransactionId;

                var uri = Android.Net.Uri.Parse(URL);
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
        }

        /// <summary>
        /// A key missing from the extras leaves its field null.
        /// </summary>
        public void GetExtras()
        {
            Bundle extras = Intent.Extras;
            if (extras != null)
            {
                if (extras.ContainsKey("USER_PAY_RESULT"))
                {
                    payResult = extras.GetString("USER_PAY_RESULT");
                }

                if (extras.ContainsKey("USER_EMAIL"))
                {
                    userEmail = extras.GetString("USER_EMAIL");
                }

                if (extras.ContainsKey("USER_TRANSACTION_ID"))
                {
                    userTransactionId = extras.GetString("USER_TRANSACTION_ID");
                }

                if (extras.ContainsKey("SUPPLY_NUMBER"))
                {
                    supplyNumber = extras.GetString("SUPPLY_NUMBER");
                }

                if (extras.ContainsKey("SUPPLY_ADDRESS"))
                {
                    supplyAddress = extras.GetString("SUPPLY_ADDRESS");
                }

                if (extras.ContainsKey("SUPPLY_MUNICIPALITY"))
                {
                    supplyMunicipality = extras.GetString("SUPPLY_MUNICIPALITY");
                }
            }
        }

        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            supplyInfoCardView = FindViewById<CardView>(Resource.Id.supplyInfoCardView);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            succesPayView = FindViewById<LinearLayout>(Resource.Id.succeserpayView);
            errorPayView = FindViewById<LinearLayout>(Resource.Id.errorPayView);
            successPayMessageText = FindViewById<TextView>(Resource.Id.successpaymessageText);
            successPaySeeVoucherButton = FindViewById<Button>(Resource.Id.successpayseevoucherButton);
            sumaryButton = FindViewById<Button>(Resource.Id.sumaryButton);
        }

        private void GoToSumaryScreen()
        {
            SendAnalyticsEvent(AnalyticsScreenID, "Tap", AnalyticsPreviousAction);
            Intent intent = new Intent(this, typeof(PublicHomeActivity));
            // ClearTop removes the screens above an existing PublicHomeActivity in the task, so
            // going back from home does not return to this result.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            StartActivity(intent);
        }

        private void ExecuteResultTask()
        {
            paymentResultPresenter.ValidateResult(payResult, supplyNumber, supplyAddress, supplyMunicipality);
        }

        public void SetSupplyContent(string numberSupply, string addressSupply)
        {
            supplyUserAddressTextView.Text = addressSupply;
            supplyClientNumberTextView.Text = numberSupply;
            supplyInfoCardView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Also sets the analytics labels that GoToSumaryScreen sends later, then shows the success
        /// view and the voucher button.
        /// </summary>
        public void ShowSuccessResult(string message)
        {
            AnalyticsScreenID = "Pago_público";
            AnalyticsPreviousAction = "Atrás";
            SendAnalyticsScreen(this, "Pago público - Pago exitoso");
            successPayMessageText.Text = message;
            succesPayView.Visibility = ViewStates.Visible;
            successPaySeeVoucherButton.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Shows the error view and keeps the voucher button hidden.
        /// </summary>
        public void ShowFailResult()
        {
            AnalyticsScreenID = "Pago_público";
            AnalyticsPreviousAction = "Atrás";
            SendAnalyticsScreen(this, "Pago público - Pago exitoso");
            errorPayView.Visibility = ViewStates.Visible;
            successPaySeeVoucherButton.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The presenter passes the raw supply number, so the message shows it without the prefix
        /// or check digit.
        /// </summary>
        public string GetSuccessText(string clientNumber)
        {
            return Resources.GetString(Resource.String.successful_payment) + SPACE + clientNumber + SPACE + Resources.GetString(Resource.String.receive_pay_support);
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        protected override void OnDestroy()
        {
            // Detaches the view, so the presenter stops calling into this activity.
            paymentResultPresenter.OnDestroy();
            base.OnDestroy();
        }

        /// <summary>
        /// The system back key goes to the summary screen instead of the previous screen.
        /// </summary>
        public override void OnBackPressed()
        {
            GoToSumaryScreen();
        }
    }
}
