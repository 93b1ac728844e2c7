/*
 * Lists the debts of one supply so the user can pick which to pay, then passes the picked debts
 * and total to the payment method screen. OnCreate reads the supply extras, finds views, sets the
 * title and click handlers, and asks PaymentSelectionPresenter for the debts. The presenter
 * answers through this class's IPaymentSelection methods, which show the debt list, the no-debts
 * view, the payment-in-progress view or the error view. Checking rows goes through the adapter to
 * the presenter, which calls UpdateTotalDebtToPay and enables or disables the pay button. The
 * activity keeps the last total and debt list for NavigateToPaymentMethod.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

#pragma warning disable CS0618 // Type or member is obsolete

using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Payment.PaymentSelection.Adapter;
using QuavaTia.Droid.Modules.PublicZone.PublicHome;
using QuavaTia.Droid.Modules.Utils;
using Newtonsoft.Json;


namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentSelection
{
    /// <summary>
    /// Portrait only; keyboard and screen-size changes do not recreate the activity, so the loaded
    /// list and selection survive them.
    /// </summary>
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize,
              ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
             )]
    public class PaymentSelectionActivity : BaseActivity, IPaymentSelection
    {
        /// <summary>
        /// Supply identifiers from the intent extras. They are the query for GetDebts and are
        /// forwarded unchanged to the payment method screen.
        /// </summary>
        private string supplyNumber;
        private string supplyAddress;
        private string supplyMunicipality;

        private LinearLayout backLinearLayout;
        private TextView titleTextView;
        private CardView supplyInfoCardView;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private LinearLayout debtlistLinearLayout;
        private RecyclerView paymentselectionlistRecyclerView;
        private GenericRecyclerListAdapter<Data.models.Response.Payment_method.Retrieve.Deuda> debtsListAdapter;
        private RecyclerView.LayoutManager recyclerviewLayoutManger;
        private RecyclerView.Adapter recyclerviewAdapter;
        private TextView lblPaySelectorTitleAmount;
        private TextView totalDocumentToPayTextView;
        private LinearLayout genericError;
        private Button genericErrorRetryButton;
        private Button goToSumaryButton;
        private LinearLayout paymentInProgressView;
        private Button paymentInPrgresSumaryButton;
        private LoadingDialog loadingDialog;

        private PaymentSelectionPresenter paymentSelectionPresenter;

        private TextView totalamounttopayTextView;
        private RelativeLayout totalPaymentRelativeLayout;

        /// <summary>
        /// Last total pushed by the presenter, as the string form of its integer, sent as the
        /// AMOUNT extra.
        /// </summary>
        private string totalAmountForPaymentMethod;
        /// <summary>
        /// The same list object the presenter keeps as its selection, so it reflects every check.
        /// It is serialized to JSON for the next screen.
        /// </summary>
        private List<Data.models.Response.Payment_method.Retrieve.Deuda> totalDebtsForPaymentMethod;

        private Button gotopayButton;
        private LinearLayout emptyDebtsView;
        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_payment_debts_list_main;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            // The dialog and presenter must exist before the fetch, because the presenter's
            // GetDebts calls ShowLoadingDialog at once.
            loadingDialog = new LoadingDialog(this);
            paymentSelectionPresenter = new PaymentSelectionPresenter(this);

            GetExtras();
            // Runs before SetTitle, SetEvents and the fetch, which all use the view fields it
            // sets.
            FindViews();
            SetTitle();
            SetEvents();

            ExecuteGetDebtsTask();

#pragma warning disable CS0618
            AdobeHelper.TrackPaymentPublicZoneStep2(false, "app:co:prelogin-home:payment:step2");
#pragma warning restore CS0618

        }

        private void GetExtras()
        {
            var bundle = Intent.Extras;
            if (bundle != null)
            {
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
        private void SetTitle()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
            titleTextView.Text = Resources.GetString(Resource.String.payments_title);
        }

        /// <summary>
        /// Each call adds new handlers, so this runs once, from OnCreate; a second call would fire
        /// every action twice.
        /// </summary>
        private void SetEvents()
        {
            backLinearLayout.Click += delegate
            {
                OnBackPressed();
            };

            // Retry reruns the whole fetch, which first clears the error and in-progress views.
            genericErrorRetryButton.Click += delegate
            {
                ExecuteGetDebtsTask();
            };

            // Both summary buttons return to the public home screen; only this one also sends an
            // analytics event.
            goToSumaryButton.Click += delegate
            {
                SendAnalyticsEvent("Pago_público", "Tap", "Atrás");
                NavigationToHome();
            };

            paymentInPrgresSumaryButton.Click += delegate
            {
                NavigationToHome();
            };

            gotopayButton.Click += delegate
            {
                NavigateToPaymentMethod();
            };
        }
        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            supplyInfoCardView = FindViewById<CardView>(Resource.Id.supplyInfoCardView);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            debtlistLinearLayout = FindViewById<LinearLayout>(Resource.Id.debtlistLinearLayout);
            paymentselectionlistRecyclerView = FindViewById<RecyclerView>(Resource.Id.paymentselectionlistRecyclerView);

            recyclerviewLayoutManger = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            paymentselectionlistRecyclerView.SetLayoutManager(recyclerviewLayoutManger);

            lblPaySelectorTitleAmount = FindViewById<TextView>(Resource.Id.lblPaySelectorTitleAmount);
            totalDocumentToPayTextView = FindViewById<TextView>(Resource.Id.totalDocumentToPayTextView);
            genericError = FindViewById<LinearLayout>(Resource.Id.genericError);
            genericErrorRetryButton = FindViewById<Button>(Resource.Id.genericErrorRetryButton);

            emptyDebtsView = FindViewById<LinearLayout>(Resource.Id.emptyDebtsView);
            goToSumaryButton = FindViewById<Button>(Resource.Id.goToSumaryButton);
            paymentInProgressView = FindViewById<LinearLayout>(Resource.Id.paymentInProgressView);
            paymentInPrgresSumaryButton = FindViewById<Button>(Resource.Id.paymentInPrgresSumaryButton);

            totalPaymentRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.totalPaymentRelativeLayout);
            totalamounttopayTextView = FindViewById<TextView>(Resource.Id.totalamounttopayTextView);

            gotopayButton = FindViewById<Button>(Resource.Id.gotopayButton);
        }

        /// <summary>
        /// Hides the error and payment-in-progress views before each request so a retry does not
        /// leave an earlier outcome on screen, then starts the presenter's asynchronous fetch.
        /// </summary>
        private void ExecuteGetDebtsTask()
        {
            genericError.Visibility = ViewStates.Gone;
            paymentInProgressView.Visibility = ViewStates.Gone;
            paymentSelectionPresenter.GetDebts(supplyNumber, supplyAddress, supplyMunicipality);
        }

        /// <summary>
        /// Builds a fresh adapter from the list and shows the list and total areas. The count label
        /// is the list size followed by the lowercased documents string, so 3 debts give "3 " plus
        /// that word.
        /// </summary>
        public void GetDebtsSuccess(List<Data.models.Response.Payment_method.Retrieve.Deuda> debts)
        {
            SendAnalyticsScreen(this, "Pago público - Seleccionar documentos de pago");
            SetUpAdapter(debts);
            lblPaySelectorTitleAmount.Visibility = ViewStates.Visible;
            lblPaySelectorTitleAmount.Text = Resources.GetString(Resource.String.payments_addresssant);
            totalDocumentToPayTextView.Text = debts.Count().ToString() + " " + Resources.GetString(Resource.String.payment_selection_documents).ToLower();
            debtlistLinearLayout.Visibility = ViewStates.Visible;
            totalPaymentRelativeLayout.Visibility = ViewStates.Visible;
        }

        public void GetDebtsError()
        {
            genericError.Visibility = ViewStates.Visible;
        }

        public void ShowNoDebts()
        {
            SendAnalyticsScreen(this, "Pago público - Sin deuda");
            emptyDebtsView.Visibility = ViewStates.Visible;
        }

        public void ShowPaymentInProgress()
        {
            paymentInProgressView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The presenter calls this before it checks the status code, so the supply card also shows
        /// for the no-debts and payment-in-progress outcomes.
        /// </summary>
        public void SetSupplyContent(string numberSupply, string addressSupply)
        {
            supplyUserAddressTextView.Text = addressSupply;
            supplyClientNumberTextView.Text = numberSupply;
            supplyInfoCardView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// A new list adapter and row adapter are made on every successful load. A retry therefore
        /// starts with an empty selection, matching the presenter's reset total.
        /// </summary>
        private void SetUpAdapter(List<Data.models.Response.Payment_method.Retrieve.Deuda> invoiceList)
        {
            debtsListAdapter = new GenericRecyclerListAdapter<Data.models.Response.Payment_method.Retrieve.Deuda>(this);

            foreach (var debt in invoiceList)
            {
                debtsListAdapter.Add(debt);
            }

            recyclerviewAdapter = new PaymentSelectionRecyclerAdapter(debtsListAdapter, paymentSelectionPresenter);
            paymentselectionlistRecyclerView.SetAdapter(recyclerviewAdapter);
        }

        /// <summary>
        /// Shows the total after the localized label and ": $"; for example, 15500 is passed to
        /// FormattedAmount as "15500". Both stored values are what NavigateToPaymentMethod sends.
        /// </summary>
        public void UpdateTotalDebtToPay(int totalAmountToPay, List<Data.models.Response.Payment_method.Retrieve.Deuda> totalDebts)
        {
            totalamounttopayTextView.Text = Resources.GetString(Resource.String.payement_total_amount) + ": $"
                                            + ValidationUtility.FormattedAmount(totalAmountToPay.ToString());

            totalAmountForPaymentMethod = totalAmountToPay.ToString();
            totalDebtsForPaymentMethod = totalDebts;

        }

        /// <summary>
        /// Called by the presenter when the selected total is above zero. DiablePayButton below is
        /// its counterpart at zero or below, greying the button and disabling it.
        /// </summary>
        public void EnablePayButton()
        {
            gotopayButton.Enabled = true;
            gotopayButton.Background = GetDrawable(Resource.Drawable.bg_button_orange);
            gotopayButton.SetTextColor(GetColorStateList(Resource.Color.color_button_text));

        }

        public void DiablePayButton()
        {
            gotopayButton.Enabled = false;
            gotopayButton.Background = GetDrawable(Resource.Drawable.bg_button_orange_opacity);
            gotopayButton.SetTextColor(GetColorStateList(Resource.Color.colorGrey));
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// ClearTop finishes every activity above an existing PublicHomeActivity in the task, this
        /// one included. SingleTop makes that instance receive the intent instead of being
        /// recreated. If no such activity is in the task, a new one starts.
        /// </summary>
        private void NavigationToHome()
        {
            Intent publicHomeIntent = new Intent(this, typeof(PublicHomeActivity));
            publicHomeIntent.AddFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
            this.StartActivity(publicHomeIntent);
        }

        /// <summary>
        /// Sends the selected debts as JSON under USER_DEBTS, the total under AMOUNT and the three
        /// supply values.
        /// </summary>
        private void NavigateToPaymentMethod()
        {
            SendAnalyticsEvent("Pago_público", "Tap", "Seleccionar método de pago");
            Intent executePayment1 = new Intent(this, typeof(Payment.PaymentMethods.PaymentMethodActivity));
            executePayment1.PutExtra("USER_DEBTS", JsonConvert.SerializeObject(totalDebtsForPaymentMethod));
            executePayment1.PutExtra("AMOUNT", totalAmountForPaymentMethod);
            executePayment1.PutExtra("SUPPLY_NUMBER", supplyNumber);
            executePayment1.PutExtra("SUPPLY_ADDRESS", supplyAddress);
            executePayment1.PutExtra("SUPPLY_MUNICIPALITY", supplyMunicipality);
            Navigate(executePayment1);
        }

        void Navigate(Intent intent)
        {
            StartActivity(intent);
        }


        /// <summary>
        /// The presenter drops its view before the base teardown. A fetch still running then calls
        /// nothing on this activity, since every presenter callback is null-conditional.
        /// </summary>
        protected override void OnDestroy()
        {
            paymentSelectionPresenter.OnDestroy();
            base.OnDestroy();
        }



    }
}
