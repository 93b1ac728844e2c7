/*
 * Shows the outcome of a logged-in payment from two extras: the result code and the transaction
 * id. OnCreate finds the views, reads the extras, sets the title and events, then passes the
 * result to PaymentResultPresenter.ValidateResult. The presenter answers through IPaymentResult
 * methods, which show the supply card, the success or failure panel and the loading dialog. The
 * summary button and system back both reopen HomeActivity with ClearTop.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentResponse
{
    /// <summary>
    /// Result of a payment made while logged in. Back and the summary button return to the
    /// private home, never to the gateway. Portrait only.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentResultActivity : BaseActivity, IPaymentResult
    {
        /// <summary>
        /// Values the gateway screen puts in USER_PAY_RESULT; payResult holds one of them, or null.
        /// </summary>
        public const string ERROR_PAY = "ERROR_PAY";
        public const string SUCCESS_PAY = "SUCCESS_PAY";
        private const string SPACE = " ";

        private LinearLayout backLinearLayout;
        private TextView titleTextView;
        private CardView supplyInfoCardView;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private LinearLayout successPaymentView;
        private LinearLayout errorPaymentView;
        private TextView paySuccessText;
        private Button seeVoucherButton;
        private Button backToResumeBtn;

        private string payResult;
        private string userTransactionId;

        private LoadingDialog loadingDialog;
        private PaymentResultPresenter presenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_private_payment_result;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // The loading dialog and views are set up before ValidateResult at the end of
            // OnCreate, because the IPaymentResult methods it can reach use them.
            loadingDialog = new LoadingDialog(this);
            presenter = new PaymentResultPresenter(this);

            FindViews();
            GetExtras();
            SetTitle();
            SetEvents();
            presenter.ValidateResult(payResult);
        }

        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            supplyInfoCardView = FindViewById<CardView>(Resource.Id.supplyInfoCardView);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            successPaymentView = FindViewById<LinearLayout>(Resource.Id.success_payment_view);
            errorPaymentView = FindViewById<LinearLayout>(Resource.Id.error_payment_view);
            paySuccessText = FindViewById<TextView>(Resource.Id.pay_success_text);
            seeVoucherButton = FindViewById<Button>(Resource.Id.successpayseevoucherButton);
            backToResumeBtn = FindViewById<Button>(Resource.Id.backToResumeBtn);
        }

        private void GetExtras()
        {
            Bundle extras = Intent.Extras;
            if (extras == null)
            {
                return;
            }
            if (extras.ContainsKey("USER_PAY_RESULT"))
            {
                payResult = extras.GetString("USER_PAY_RESULT");
            }
            if (extras.ContainsKey("USER_TRANSACTION_ID"))
            {
                userTransactionId = extras.GetString("USER_TRANSACTION_ID");
            }
        }

        private void SetTitle()
        {
            // The title-bar back link is hidden; OnBackPressed handles back instead.
            backLinearLayout.Visibility = ViewStates.Gone;
            titleTextView.Text = Resources.GetString(Resource.String.private_payment_transaction_text);
        }

        private void SetEvents()
        {
            backToResumeBtn.Click += (o, e) => GoToResume();
            seeVoucherButton.Click += (o, e) =>
            {
                SendAnalyticsEvent("Pago", "Tap", "Ver comprobante");
                // The receipt is the gateway's voucher page for the cart id.
                string url = "https://rdd.utility.example/btnRDD/webservices/comprobante?transaction_id=" + userTransactionId;
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            };
        }

        public void SetSupplyContent(string numberSupply, string addressSupply)
        {
            supplyUserAddressTextView.Text = addressSupply;
            supplyClientNumberTextView.Text = numberSupply;
            // The supply card appears only once the presenter supplies its content.
            supplyInfoCardView.Visibility = ViewStates.Visible;
        }

        public void ShowSuccessResult(string message)
        {
            SendAnalyticsScreen(this, "Pago - Pago exitoso");
            paySuccessText.Text = message;
            successPaymentView.Visibility = ViewStates.Visible;
            errorPaymentView.Visibility = ViewStates.Gone;
            // The voucher button shows only with a successful payment; ShowFailResult hides it
            // again.
            seeVoucherButton.Visibility = ViewStates.Visible;
        }

        public void ShowFailResult()
        {
            SendAnalyticsScreen(this, "Pago - Pago fallido");
            errorPaymentView.Visibility = ViewStates.Visible;
            successPaymentView.Visibility = ViewStates.Gone;
            seeVoucherButton.Visibility = ViewStates.Gone;
        }

        public string GetSuccessText(string clientNumber)
        {
            // The description text, one space, then the client number. For example, with "Payment
            // made for" and "123456", this gives "Payment made for 123456".
            return Resources.GetString(Resource.String.private_payment_success_pay_description_text) + SPACE + clientNumber;
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        private void GoToResume()
        {
            Intent intent = new Intent(this, typeof(HomeActivity));
            // ClearTop closes the activities above an existing HomeActivity. Finish closes this
            // one in any case.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public override void OnBackPressed()
        {
            // Back always leads to the private home, never to the previous screen.
            GoToResume();
        }

        protected override void OnDestroy()
        {
            // The presenter and loading dialog are released before the base teardown.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
