/*
 * Hosts the due-date extension flow for the principal supply. OnCreate binds the header, message,
 * loading and retry views, creates a GenerateAtsPresenter and starts its check; the presenter then
 * calls the Show methods here. A refusal code shows the in-layout message panel and an error shows
 * the retry panel. An allowed check puts AtsProcessFragment in the fragment container, and
 * ShowFragment later replaces it with the approved or rejected fragment. The fragments read the
 * shared presenter through GetGenerateAtsPresenter and leave through NavigateToResume.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsApproved;
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsDisapproved;
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts.AtsProcess;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts
{
    /// <summary>
    /// Due-date extension of the principal supply. The eligibility check decides what shows: the
    /// request step, or a message saying why it cannot be requested. The request, approved and
    /// rejected steps are fragments in this screen. Portrait only.
    /// </summary>
    [Activity(Label = "GenerateAtsActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GenerateAtsActivity : BaseActivity, IGenerateAtsActivityView
    {
        /// <summary>
        /// Created in OnCreate and shared with the fragments, which read the supply number,
        /// address, debt and due date from it.
        /// </summary>
        private GenerateAtsPresenter presenter;
        /// <summary>
        /// The fragment now in the container, kept so the next ShowFragment can remove it.
        /// </summary>
        private Fragment activeFragment;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView addressTextView;
        private TextView supplyTextView;
        private LinearLayout loadingRedLinearLayout;
        private LinearLayout atsMessageLinearLayout;
        private TextView atsMessageTitleTextView;
        private TextView atsMessageBodyTextView;
        private Button atsGoToResumeButton;
        private LinearLayout retryErrorLinearLayout;
        private Button retryButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_ats_generate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The content view must be set before any FindViewById call below.
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            addressTextView = FindViewById<TextView>(Resource.Id.addressTextAts);
            supplyTextView = FindViewById<TextView>(Resource.Id.numberSupplyAts);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            atsMessageLinearLayout = FindViewById<LinearLayout>(Resource.Id.atsMessageLinearLayout);
            atsMessageTitleTextView = FindViewById<TextView>(Resource.Id.atsMessageTitleTextView);
            atsMessageBodyTextView = FindViewById<TextView>(Resource.Id.atsMessageBodyTextView);
            atsGoToResumeButton = FindViewById<Button>(Resource.Id.atsGoToResumeButton);
            retryErrorLinearLayout = FindViewById<LinearLayout>(Resource.Id.retryErrorLinearLayout);
            retryButton = FindViewById<Button>(Resource.Id.retryButton);

            // The presenter is created only after every view is found, because StartProcess at
            // once calls SetTitle, SetAddress and the supply formatting.
            presenter = new GenerateAtsPresenter(this);
            OnClickBackLinear();
            atsGoToResumeButton.Click += (sender, e) => NavigateToResume();
            // The retry click goes through the presenter, which calls Retry back on this activity.
            retryButton.Click += (sender, e) => presenter.OnClickedRetry();
            // Runs last, after the click handlers are attached.
            presenter.StartProcess();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on every resume, not only on first creation.
            SendAnalyticsScreen(this, "Ampliación de fecha de pago");
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.ats_title_text);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void SetAddress(string addressText)
        {
            addressTextView.Text = addressText;
        }

        /// <summary>
        /// Returns the supply text view itself, so the presenter can pass it into
        /// SetFormatTextInView.
        /// </summary>
        public TextView SetSupply() => supplyTextView;

        public void OnClickBackLinear()
        {
            // The back link only finishes this screen; unlike NavigateToResume, it does not reopen
            // HomeActivity.
            backLinearLayout.Click += (sender, e) => Finish();
        }

        public void SetFormatTextInView(TextView view, string textResource, string text)
        {
            // A null resource falls back to "{0}", so only the text is shown.
            view.Text = string.Format(textResource ?? "{0}", text);
        }

        public string GetResourceClientNumber() => GetString(Resource.String.ats_client_number_text);

        public void ShowProcessAts()
        {
            // Hides any message panel left from an earlier state before the request step is added.
            atsMessageLinearLayout.Visibility = ViewStates.Gone;
            ShowFragment(new AtsProcessFragment());
        }

        public void ShowOutstandingBalance(string fecha)
        {
            // The given due date fills the format argument of the body resource.
            ShowMessage(GetString(Resource.String.ats_outstanding_balance_title), GetString(Resource.String.ats_outstanding_balance_body, fecha));
        }

        public void ShowDebtDifferent()
        {
            ShowMessage(GetString(Resource.String.ats_debt_different_title), GetString(Resource.String.ats_debt_different_body));
        }

        public void ShowWithoutDebt()
        {
            ShowMessage(GetString(Resource.String.ats_without_debt_title), GetString(Resource.String.ats_without_debt_body));
        }

        public void ShowOverdueBill()
        {
            ShowMessage(GetString(Resource.String.ats_overdue_bill_title), GetString(Resource.String.ats_overdue_bill_body));
        }

        public void ShowWithoutFinanceChargesInAccount()
        {
            ShowMessage(GetString(Resource.String.ats_without_finance_charges), GetString(Resource.String.ats_without_finance_charges_body));
        }

        public void ShowLegalCollectionValidation()
        {
            ShowMessage(GetString(Resource.String.ats_legal_collection_title), GetString(Resource.String.ats_legal_collection_body));
        }

        public void ShowAtsPending()
        {
            ShowMessage(GetString(Resource.String.ats_pending_title), GetString(Resource.String.ats_pending_body));
        }

        public void ShowAtsValid()
        {
            ShowMessage(GetString(Resource.String.ats_valid_title), GetString(Resource.String.ats_valid_body));
        }

        public void ShowParamIncomplete()
        {
            ShowMessage(GetString(Resource.String.ats_param_incomplete_title), GetString(Resource.String.ats_param_incomplete_body));
        }

        public void ShowAccountInvalid()
        {
            ShowMessage(GetString(Resource.String.ats_account_invalid_title), GetString(Resource.String.ats_account_invalid_body));
        }

        public void ShowSocietyInvalid()
        {
            ShowMessage(GetString(Resource.String.ats_society_invalid_title), GetString(Resource.String.ats_society_invalid_body));
        }

        public void ShowError()
        {
            // Showing the retry panel hides the message panel, and ShowMessage does the reverse,
            // so only one of the two is visible.
            atsMessageLinearLayout.Visibility = ViewStates.Gone;
            retryErrorLinearLayout.Visibility = ViewStates.Visible;
        }

        public void Retry()
        {
            // The retry panel is hidden before the check restarts; StartProcess shows loading
            // again once the supply is found.
            retryErrorLinearLayout.Visibility = ViewStates.Gone;
            presenter.StartProcess();
        }

        /// <summary>
        /// A refusal is shown as a title and a text, with the way back to the summary.
        /// </summary>
        private void ShowMessage(string title, string body)
        {
            // Hidden first, so a refusal that follows a failed attempt does not leave the retry
            // panel on screen.
            retryErrorLinearLayout.Visibility = ViewStates.Gone;
            atsMessageTitleTextView.Text = title;
            atsMessageBodyTextView.Text = body;
            atsMessageLinearLayout.Visibility = ViewStates.Visible;
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Fragments reach the shared state through this, via IGenerateAtsActivityView.
        /// </summary>
        public GenerateAtsPresenter GetGenerateAtsPresenter() => presenter;

        public void ShowApproved(string caseNumber, string newDate)
        {
            // The case number and new date reach the approved fragment through its NewInstance
            // factory.
            ShowFragment(AtsApprovedFragment.NewInstance(caseNumber, newDate));
        }

        public void ShowDisapproved()
        {
            ShowFragment(new AtsDisapprovedFragment());
        }

        private void ShowFragment(Fragment fragment)
        {
            // The old fragment is removed and the new one added in one transaction, so the
            // container holds one step at a time.
            var transaction = SupportFragmentManager.BeginTransaction();
            if (activeFragment != null)
            {
                transaction.Remove(activeFragment);
            }
            // The fragment's class name serves as its tag.
            transaction.Add(Resource.Id.ats_generate_fragment, fragment, fragment.GetType().Name);
            // Commit schedules the transaction; the swap is applied later on the main thread.
            transaction.Commit();
            // Recorded at once, not when the commit runs.
            activeFragment = fragment;
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop brings an existing HomeActivity forward and closes the screens above it.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        protected override void OnDestroy()
        {
            // Clears the presenter's view reference, so calls that arrive after an awaited request
            // finishes do nothing.
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
