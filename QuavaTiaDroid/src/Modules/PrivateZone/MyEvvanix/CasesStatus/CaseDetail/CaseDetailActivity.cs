/*
 * Shows the detail screen for one case that arrives as a JSON string in the launching intent.
 * OnCreate hands that string to a presenter, looks up every label view, wires the back row, and
 * then lets the presenter push each case field back through the Set* methods. The views must be
 * found before OnViewCreated, because those setters write straight into the view fields. Most
 * fields are drawn by SetCombineTextInView, which fills a string-resource template and bolds the
 * label part up to its colon.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using Data.models.Response.Case.Retrieve;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.CaseDetail
{
    /// <summary>
    /// ParentActivity declares the cases list activity as the up-navigation parent of this screen.
    /// </summary>
    [Activity(Label = "@string/app_name", ParentActivity = typeof(CasesStatusActivity))]
    public class CaseDetailActivity : BaseActivity, ICaseDetailActivityView
    {
        /// <summary>
        /// Intent extra key under which the caller puts the serialized case; the presenter
        /// deserializes it in SetItem.
        /// </summary>
        public const string DATA_EXTRA = "DATA";

        CaseDetailPresenter caseDetailPresenter;

        TextView appBarTitle;
        LinearLayout backLinearLayout;
        TextView CaseNumberTextView;
        TextView AddressTextView;
        TextView ClientNumberTextView;
        TextView ReasonTextView;
        TextView StatusTextView;
        TextView AdmissionDate;
        TextView CanalTextView;
        TextView DescriptionTextView;
        TextView ReferenceTextView;

        public override int ProvideLayoutId() => Resource.Layout.activity_casedetail;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            caseDetailPresenter = new CaseDetailPresenter(this);
            // Expects the intent to carry DATA_EXTRA, and the case is deserialized before any view
            // exists.
            caseDetailPresenter.SetItem(Intent.Extras.GetString(DATA_EXTRA));
            FindViews();
            SetViewEvents();
            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
            // Must come last: the presenter immediately calls SetTitle and the field setters,
            // which use the views found above.
            caseDetailPresenter.OnViewCreated();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reports the screen name to analytics on every resume, not only on first creation.
            SendAnalyticsScreen(this, "Estado de casos - Detalle");
        }

        private void FindViews()
        {
            appBarTitle = FindViewById<TextView>(Resource.Id.appbarLayout_body_title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            CaseNumberTextView = FindViewById<TextView>(Resource.Id.case_number_textview);
            AddressTextView = FindViewById<TextView>(Resource.Id.address_textview);
            ClientNumberTextView = FindViewById<TextView>(Resource.Id.client_number_textview);
            ReasonTextView = FindViewById<TextView>(Resource.Id.reason_textview);
            StatusTextView = FindViewById<TextView>(Resource.Id.status_textview);
            AdmissionDate = FindViewById<TextView>(Resource.Id.admission_date_textview);
            CanalTextView = FindViewById<TextView>(Resource.Id.canal_textview);
            DescriptionTextView = FindViewById<TextView>(Resource.Id.description_textview);
            ReferenceTextView = FindViewById<TextView>(Resource.Id.reference_textview);
        }

        private void SetViewEvents()
        {
            backLinearLayout.Click += (a, b) =>
            {
                caseDetailPresenter.OnBackButtonClicked();
            };
        }

        public void SetTitle()
        {
            appBarTitle.Text = GetString(Resource.String.case_detail_header_title);
        }

        public void SetAddress(string address)
        {
            AddressTextView.Text = address;
        }

        public void SetAdmissionDate(string admissionDate)
        {
            SetCombineTextInView(AdmissionDate, Resource.String.cases_admission_date, admissionDate);
        }

        public void SetCanal(string canal)
        {
            SetCombineTextInView(CanalTextView, Resource.String.case_detail_canal, canal);
        }

        public void SetCaseNumber(string caseNumber)
        {
            SetCombineTextInView(CaseNumberTextView, Resource.String.cases_case_number, caseNumber);
        }

        public void SetClientNumber(string clientNumber)
        {
            // The "Sin Información" placeholder is shown as is; any other value gets "-" plus the
            // digit from AddCheckDigitCol appended, so "12345" is shown as "12345-d", where d is
            // whatever that call returns.
            if (clientNumber == "Sin Información")
            {
                SetCombineTextInView(ClientNumberTextView, Resource.String.cases_client_number, clientNumber);
            }
            else
            {
                var suministroMasdig = clientNumber + "-" + Common.functions.ValidationUtility.AddCheckDigitCol(clientNumber);
                SetCombineTextInView(ClientNumberTextView, Resource.String.cases_client_number, suministroMasdig);
            }
            
        }

        public void SetDescription(string description)
        {
            SetCombineTextInView(DescriptionTextView, Resource.String.case_detail_desc, description);
        }

        public void SetReason(string reason)
        {
            SetCombineTextInView(ReasonTextView, Resource.String.cases_reason, reason);
        }

        public void SetReference(string reference)
        {
            SetCombineTextInView(ReferenceTextView, Resource.String.case_detail_reference, reference);
        }

        public void SetStatus(string status)
        {
            // Collapses the raw status into two labels: "Finalizado" when CheckIsfinalized accepts
            // it, and "En proceso" for every other value.
            if (CaseStatusValidation.CheckIsfinalized(status))
            {
                SetCombineTextInView(StatusTextView, Resource.String.cases_status, "Finalizado");
            }
            else
            {
                SetCombineTextInView(StatusTextView, Resource.String.cases_status, "En proceso");
            }
        }


        /// <summary>
        /// Formats the resource template with the value and bolds everything up to and including
        /// the first colon. For example, "Estado: {0}" with "Finalizado" gives "Estado:
        /// Finalizado"; the colon is at index 6, so characters 0 to 6 ("Estado:") are bold. The
        /// colon is searched in the whole formatted text, value included. If there is no colon the
        /// plain string is set. If the resource lookup gives null, "{0}" makes the value appear
        /// alone.
        /// </summary>
        public void SetCombineTextInView(TextView view, int resourceId, string text)
        {
            var textTemplate = view.Context.GetString(resourceId) ?? "{0}";
            var concatedText = string.Format(textTemplate, text);
            int index = concatedText.IndexOf(':');
            if (index < 0)
            {
                view.Text = concatedText;
            }
            else
            {
                SpannableStringBuilder spannable = new SpannableStringBuilder(concatedText);
                // The increment makes the exclusive end index include the colon itself in the bold
                // span.
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, index += 1, SpanTypes.ExclusiveExclusive);
                view.TextFormatted = spannable;
            }
        }

        public void GoBack()
        {
            // Delegates to the system back handling rather than starting the parent activity
            // explicitly.
            OnBackPressed();
        }
    }
}
