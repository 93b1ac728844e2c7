/*
 * Result screen after the contact form. OnCreate binds the views, hooks the resume and payment
 * buttons to ContactFormSummaryPresenter and asks it to load the summary. The view methods it
 * offers read the response and case body back from the intent extras, set one of five
 * title-and-body messages and fill the supply bar. The system back button always goes to
 * HomeActivity through NavigateToResume.
 */
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Case.Create;
using Data.services.Result;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Summary
{
    /// <summary>
    /// Outcome of the contact form, with the case number when it was filed; the way back to the
    /// summary and to pay. Portrait only.
    /// </summary>
    [Activity(Label = "ContactFormSummaryActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactFormSummaryActivity : BaseActivity, IContactFormSummaryView
    {
        /// <summary>
        /// Keys shared with ContactFormReportActivity, which writes the JSON extras under them.
        /// </summary>
        public const string EXTRA_RESPONSE = "RESPONSE";
        public const string EXTRA_RESPONSE_BODY = "RESPONSE_BODY";

        private ContactFormSummaryPresenter presenter;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        private TextView summaryTitleTextView;
        private TextView summaryBodyTextView;
        private Button resumeButton;
        private Button paymentButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_contact_form_summary;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            summaryTitleTextView = FindViewById<TextView>(Resource.Id.titleHeaderResponseTextView);
            summaryBodyTextView = FindViewById<TextView>(Resource.Id.titleBodyResponseTextView);
            resumeButton = FindViewById<Button>(Resource.Id.backToResumeBtn);
            paymentButton = FindViewById<Button>(Resource.Id.paymentButton);

            titleTextView.Text = GetString(Resource.String.fragment_contact_evvanix);
            presenter = new ContactFormSummaryPresenter(this);
            resumeButton.Click += (sender, e) => presenter.OnClickedResume();
            paymentButton.Click += (sender, e) => presenter.OnClickedPayment();
            // Runs last, once every view field is bound.
            presenter.LoadSummary();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Contacto - Resumen");
        }

        /// <summary>
        /// A missing extra is parsed as "{}", which gives a ServiceResponse with default field
        /// values instead of null.
        /// </summary>
        public ServiceResponse GetResponse() => JsonConvert.DeserializeObject<ServiceResponse>(Intent.Extras?.GetString(EXTRA_RESPONSE) ?? "{}");

        /// <summary>
        /// A missing extra is parsed as the JSON literal null, so the body returned is null.
        /// </summary>
        public NewRequestBody GetResponseBody() => JsonConvert.DeserializeObject<NewRequestBody>(Intent.Extras?.GetString(EXTRA_RESPONSE_BODY) ?? "null");

        public void ShowResponseOne(string numberCase)
        {
            // The case number is formatted into the body string resource. ShowResponseTwo does the
            // same with other texts, while the other three show fixed texts.
            ShowMessage(GetString(Resource.String.app4_contact_summary_one_title), GetString(Resource.String.app4_contact_summary_one_body, numberCase));
        }

        public void ShowResponseTwo(string numberCase)
        {
            ShowMessage(GetString(Resource.String.app4_contact_summary_two_title), GetString(Resource.String.app4_contact_summary_two_body, numberCase));
        }

        public void ShowResponseThree()
        {
            ShowMessage(GetString(Resource.String.not_connection_title), GetString(Resource.String.not_connection_description));
        }

        public void ShowResponseFour()
        {
            ShowMessage(GetString(Resource.String.error_system), GetString(Resource.String.retry_description));
        }

        public void ShowResponseFive()
        {
            ShowMessage(GetString(Resource.String.app4_contact_summary_five_title), GetString(Resource.String.app4_contact_summary_five_body));
        }

        private void ShowMessage(string title, string body)
        {
            summaryTitleTextView.Text = title;
            summaryBodyTextView.Text = body;
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop brings an existing HomeActivity forward and removes the screens above it,
            // and Finish drops this one as well.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// First SupplyPrincipal record in Realm, or null when none is stored.
        /// </summary>
        public SupplyPrincipal GetsupplyPrincipal() => DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

        public void ShowSupplyBar(string address, string supplyNumber)
        {
            // The address is cleaned the same way as in the form: dots removed, trimmed, lowered,
            // then title-cased, and null shows as empty. For example, "ABC. DEF" becomes "Abc
            // Def".
            supplyUserAddressTextView.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase((address ?? string.Empty).Replace(".", "").Trim().ToLower());
            // Same client-number format as the form's supply bar.
            supplyClientNumberTextView.Text = $"Nº de cliente {supplyNumber}-{ValidationUtility.AddCheckDigitCol(supplyNumber)}";
        }

        public void NavigateToPayment()
        {
            StartActivity(new Intent(this, typeof(PaymentSelectionActivity)));
            // Finishing removes the summary, so back from payment does not return to it.
            Finish();
        }

        public override void OnBackPressed()
        {
            // Back never returns to the form, which finished itself, and goes home instead.
            NavigateToResume();
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
