/*
 * Hosts the debt selection screen and implements IPaymentSelection for PaymentSelectionPresenter.
 * The presenter loads the debts and answers with one of four states: the debt list, no debts, a
 * payment in progress, or an error. OnCreate builds the loading dialog and the presenter before
 * the first load, because ExecuteGetDebtsTask calls the presenter at once. The recycler adapter is
 * given the presenter, and selection changes come back through UpdateTotalDebtToPay and the button
 * calls. The two selection fields keep the latest total and list, and NavigateToPaymentMethod
 * forwards them as intent extras.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Response.Payment_method.Retrieve;
using Newtonsoft.Json;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentMethods;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection.Adapter;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection
{
    /// <summary>
    /// Debts of the principal supply, to tick the ones to pay. Opened from the summary ("Pagar")
    /// and from the payment tab; PROCESS_ENGAGEMENT tells which. Portrait only.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentSelectionActivity : BaseActivity, IPaymentSelection
    {
        private LinearLayout backLinearLayout;
        private TextView titleTextView;
        private CardView supplyInfoCardView;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private LinearLayout debtlistLinearLayout;
        private RecyclerView paymentselectionlistRecyclerView;
        private TextView totalDocumentToPayTextView;
        private LinearLayout genericError;
        private Button genericErrorRetryButton;
        private LinearLayout emptyDebtsView;
        private Button goToSumaryButton;
        private LinearLayout paymentInProgressView;
        private Button paymentInProgressSummaryButton;
        private RelativeLayout totalPaymentRelativeLayout;
        private TextView totalamounttopayTextView;
        private Button gotopayButton;

        private LoadingDialog loadingDialog;
        private PaymentSelectionPresenter presenter;

        /// <summary>
        /// Holds the raw digits of the last reported total. It is null until a successful load
        /// calls UpdateTotalDebtToPay.
        /// </summary>
        private string totalAmountForPaymentMethod;
        /// <summary>
        /// Holds the presenter's own list instance, so later ticks change it in place. A reload
        /// replaces it with the presenter's new list.
        /// </summary>
        private List<Deuda> totalDebtsForPaymentMethod;

        public override int ProvideLayoutId() => Resource.Layout.activity_private_payment_selection;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            loadingDialog = new LoadingDialog(this);
            presenter = new PaymentSelectionPresenter(this);

            // FindViews needs the layout set above, and SetEvents and the first load need the
            // views it finds.
            FindViews();
            SetTitle();
            SetEvents();
            // GetDebts is async void, so its results may arrive after OnCreate has returned.
            ExecuteGetDebtsTask();

            // Step 1 stores PROCESS_ENGAGEMENT for the later payment reports.
            AdobeHelper.TrackImplementationPaymentStep(true, "app:co:payment:payment:step1", "step1", Intent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on every resume, including a return from the payment method screen, so one
            // visit can report this screen more than once.
            SendAnalyticsScreen(this, "Pago - Seleccionar documentos de pago");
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
            // A vertical, non-reversed list.
            paymentselectionlistRecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
            totalDocumentToPayTextView = FindViewById<TextView>(Resource.Id.totalDocumentToPayTextView);
            genericError = FindViewById<LinearLayout>(Resource.Id.genericError);
            genericErrorRetryButton = FindViewById<Button>(Resource.Id.genericErrorRetryButton);
            emptyDebtsView = FindViewById<LinearLayout>(Resource.Id.empty_payment_view);
            goToSumaryButton = FindViewById<Button>(Resource.Id.goToSumaryButton);
            paymentInProgressView = FindViewById<LinearLayout>(Resource.Id.payment_in_progress_view);
            paymentInProgressSummaryButton = FindViewById<Button>(Resource.Id.payment_in_progress_summary_button);
            totalPaymentRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.totalPaymentRelativeLayout);
            totalamounttopayTextView = FindViewById<TextView>(Resource.Id.totalamounttopayTextView);
            gotopayButton = FindViewById<Button>(Resource.Id.gotopayButton);
        }

        private void SetTitle()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
            titleTextView.Text = Resources.GetString(Resource.String.private_payment_app_bar_text);
        }

        private void SetEvents()
        {
            backLinearLayout.Click += (o, e) => OnBackPressed();
            // Retry goes through the same reload path, which hides every panel before asking
            // again.
            genericErrorRetryButton.Click += (o, e) => ExecuteGetDebtsTask();
            // Only the empty-debts button sends an analytics event. The in-progress button goes
            // straight to the summary.
            goToSumaryButton.Click += (o, e) =>
            {
                SendAnalyticsEvent("Pago", "Tap", "Volver al resumen");
                NavigateToResume();
            };
            paymentInProgressSummaryButton.Click += (o, e) => NavigateToResume();
            // The presenter disables this button after each load and enables it only while the
            // ticked total is above 0.
            gotopayButton.Click += (o, e) => NavigateToPaymentMethod();
        }

        /// <summary>
        /// Each panel is hidden before a new load, so a retry never shows two states at once.
        /// </summary>
        private void ExecuteGetDebtsTask()
        {
            genericError.Visibility = ViewStates.Gone;
            emptyDebtsView.Visibility = ViewStates.Gone;
            paymentInProgressView.Visibility = ViewStates.Gone;
            debtlistLinearLayout.Visibility = ViewStates.Gone;
            totalPaymentRelativeLayout.Visibility = ViewStates.Gone;
            presenter.GetDebts();
        }

        #region IPaymentSelection
        public void ShowDebts(List<Deuda> debts)
        {
            // A new adapter on each load, so a retry replaces the rows instead of appending to
            // them.
            var debtsListAdapter = new GenericRecyclerListAdapter<Deuda>(this);
            foreach (var debt in debts)
            {
                debtsListAdapter.Add(debt);
            }
            paymentselectionlistRecyclerView.SetAdapter(new PaymentSelectionRecyclerAdapter(debtsListAdapter, presenter));

            // Counts every loaded debt, not the ticked ones. Three debts give "3 " followed by the
            // lowercased resource text.
            totalDocumentToPayTextView.Text = debts.Count + " " + Resources.GetString(Resource.String.payment_selection_documents).ToLower();
            debtlistLinearLayout.Visibility = ViewStates.Visible;
            totalPaymentRelativeLayout.Visibility = ViewStates.Visible;
        }

        public void ShowNoDebts()
        {
            SendAnalyticsScreen(this, "Pago - Sin deuda");
            // Only this panel is made visible; the list and total panels stay hidden from
            // ExecuteGetDebtsTask.
            emptyDebtsView.Visibility = ViewStates.Visible;
        }

        public void ShowPaymentInProgress()
        {
            paymentInProgressView.Visibility = ViewStates.Visible;
        }

        public void GetDebtsError()
        {
            genericError.Visibility = ViewStates.Visible;
        }

        public void SetSupplyContent(string numberSupply, string addressSupply)
        {
            supplyUserAddressTextView.Text = addressSupply;
            supplyClientNumberTextView.Text = numberSupply;
            // The presenter calls this before the debts request returns, so the card shows even
            // when the request later fails.
            supplyInfoCardView.Visibility = ViewStates.Visible;
        }

        public void UpdateTotalDebtToPay(int totalAmountToPay, List<Deuda> totalDebts)
        {
            totalamounttopayTextView.Text = Resources.GetString(Resource.String.payement_total_amount) + ": $"
                                            + ValidationUtility.FormattedAmount(totalAmountToPay.ToString());
            // Keeps the unformatted integer text, not the label, because that value goes under
            // AMOUNT.
            totalAmountForPaymentMethod = totalAmountToPay.ToString();
            totalDebtsForPaymentMethod = totalDebts;
        }

        public void EnableButtonToPay()
        {
            gotopayButton.Enabled = true;
        }

        public void DisableButtonToPay()
        {
            gotopayButton.Enabled = false;
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }
        #endregion

        /// <summary>
        /// The ticked debts travel as JSON under BODY and the total under AMOUNT, the keys the
        /// payment method screen reads.
        /// </summary>
        private void NavigateToPaymentMethod()
        {
            SendAnalyticsEvent("Pago", "Tap", "Seleccionar método de pago");
            var intent = new Intent(this, typeof(PaymentMethodActivity));
            // If no load has succeeded, the list is null, and SerializeObject writes the text
            // "null".
            intent.PutExtra(PaymentMethodActivity.DEBTS_BODY, JsonConvert.SerializeObject(totalDebtsForPaymentMethod));
            intent.PutExtra(PaymentMethodActivity.AMOUNT, totalAmountForPaymentMethod);
            StartActivity(intent);
        }

        private void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop removes the screens above an existing HomeActivity in the task. Finish also
            // ends this screen when no HomeActivity was there.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        protected override void OnDestroy()
        {
            // The presenter is detached first, so results of a running load find no view.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
