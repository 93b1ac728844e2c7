/*
 * Shows the result of a public-zone blackout report after the report has been submitted elsewhere.
 * OnCreate binds the views, reads the service response, the request body and the supply number
 * from the launching intent, and then creates a presenter and asks it to check the status code.
 * The activity keeps those extras in fields and exposes them through getters on its view
 * interface. The public ShowResponse methods fill the message area for each outcome, and the
 * single button goes through the presenter back toward the public home screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Response.Case.Create;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.Summary
{
    [Activity(Label = "@string/app_name", 
              Theme = "@style/AppTheme",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class PublicSummaryActivity : BaseActivity, IPublicSummaryView
    {
        private TextView tolbarTitleTextView;
        private TextView responseTextView;
        private TextView numberCaseTextView;
        private ImageView topImageView;
        private TextView numberSupplyTextView;
        /// <summary>
        /// Intent keys read by GetExtras: RESPONSE and BODY must hold JSON for ServiceResponse and
        /// NewRequestBody, while SUPPLY holds the plain supply number string.
        /// </summary>
        public const string EXTRA_RESPONSE = "RESPONSE";
        public const string EXTRA_BODY = "BODY";
        public const string EXTRA_SUPPLY = "SUPPLY";
        private Button resumeButton;
        private PublicSummaryPresenter publicSummaryPresenter;
        private ServiceResponse response;
        private NewRequestBody responseBody;
        private string numberSupply;

        public override int ProvideLayoutId()
        {
            return QuavaTia.Droid.Resource.Layout.activity_public_summary;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be inflated before FindViews, and GetExtras must run before the
            // presenter exists, so the getters already return the deserialized extras when
            // CheckStatusCode runs.
            SetContentView(ProvideLayoutId());
            FindViews();
            GetExtras();
            publicSummaryPresenter = CreatePresenter();
            publicSummaryPresenter.CheckStatusCode();
            // Labels and the click handler are set after CheckStatusCode, so the title, button
            // text and supply number are written independently of whichever outcome was shown.
            SetFieldsEvents();
        }

        /// <summary>
        /// The private zone's summary is this screen with its own presenter.
        /// </summary>
        protected virtual PublicSummaryPresenter CreatePresenter() => new PublicSummaryPresenter(this);

        protected override void OnResume()
        {
            base.OnResume();

            SendAnalyticsScreen(this, "Falla en el hogar público - Caso creado correctamente");
        }

        private void SetFieldsEvents()
        {
            SetTitle();
            SetResumeButton();
            SetSupplyNumber();

            // The click first records an analytics event and then lets the presenter decide the
            // navigation.
            resumeButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Falla_en_el_hogar_público", "Tap", "Atrás");
                publicSummaryPresenter.OnClickedResumeButton();
            };
        }

        private void GetExtras()
        {
            // Each of the three values is read from Intent.Extras, so the activity has to be
            // launched with an intent that carries extras.
            response = JsonConvert.DeserializeObject<ServiceResponse>(Intent.Extras.GetString(EXTRA_RESPONSE));
            responseBody = JsonConvert.DeserializeObject<NewRequestBody>(Intent.Extras.GetString(EXTRA_BODY));
            numberSupply = Intent.Extras.GetString(EXTRA_SUPPLY);
        }

        public ServiceResponse GetResponse()
        {
            return response;
        }

        public NewRequestBody GetResponseBody()
        {
            return responseBody;
        }

        public string GetSupplyNumber()
        {
            return numberSupply;
        }

        private void SetTitle()
        {
            tolbarTitleTextView.Text = Resources.GetString(QuavaTia.Droid.Resource.String.emergency_action_title);
        }

        /// <summary>
        /// Virtual so a subclass can display the supply number differently; this version copies the
        /// raw extra string into the label.
        /// </summary>
        protected virtual void SetSupplyNumber()
        {
            numberSupplyTextView.Text = numberSupply;
        }

        private void SetResumeButton()
        {
            resumeButton.Text = GetString(QuavaTia.Droid.Resource.String.my_services);
        }

        public void ShowResponseOne(string numberCase)
        {
            // The foreground drawable is cleared so that only the success background drawable is
            // visible. The other outcomes leave the image as the layout defines it.
            topImageView.SetImageDrawable(null);
            topImageView.Background = GetDrawable(QuavaTia.Droid.Resource.Drawable.report_checked);
            responseTextView.Text = GetString(QuavaTia.Droid.Resource.String.public_zone_detail_success);
            ShowNumbercase(numberCaseTextView, numberCase);
        }

        /// <summary>
        /// Same case-number handling as the success path, but with the failure message and without
        /// changing the image.
        /// </summary>
        public void ShowResponseTwo(string numberCase)
        {
            responseTextView.Text = GetString(QuavaTia.Droid.Resource.String.public_zone_detail_failure);
            ShowNumbercase(numberCaseTextView, numberCase);
        }

        public void ShowResponseThree()
        {
            responseTextView.Text = GetString(QuavaTia.Droid.Resource.String.renew_error);
        }

        public void ShowResponseFour()
        {
            responseTextView.Text = GetString(QuavaTia.Droid.Resource.String.load_statusCode_901);
        }

        public void ShowResponseFive()
        {
            responseTextView.Text = GetString(QuavaTia.Droid.Resource.String.load_statusCode_902);
        }

        private void ShowNumbercase(TextView textView, string numberCase)
        {
            // A null or empty case number leaves the label's visibility as it already was. For
            // "123", the text becomes the case_number resource followed by a space and "123".
            if (!string.IsNullOrEmpty(numberCase))
            {
                textView.Visibility = ViewStates.Visible;
                textView.Text = GetString(QuavaTia.Droid.Resource.String.case_number) + " " + numberCase;
            }
        }

        public void NavigateToPublicHome()
        {
            Intent intent = new Intent(this, typeof(PublicHome.PublicHomeActivity));
            // ClearTop removes the activities above an existing home instance, so Back does not
            // return to this summary or to the earlier report screens.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            Navigate(intent);
        }

        void Navigate(Intent intent)
        {
            StartActivity(intent);
        }

        void FindViews()
        {
            tolbarTitleTextView = FindViewById<TextView>(QuavaTia.Droid.Resource.Id.tolbarTitleTextView);
            responseTextView = FindViewById<TextView>(QuavaTia.Droid.Resource.Id.responseTextView);
            numberCaseTextView = FindViewById<TextView>(QuavaTia.Droid.Resource.Id.numberCaseTextView);
            numberSupplyTextView = FindViewById<TextView>(QuavaTia.Droid.Resource.Id.numberSupplyTextView);
            topImageView = FindViewById<ImageView>(QuavaTia.Droid.Resource.Id.topImageView);
            resumeButton = FindViewById<Button>(QuavaTia.Droid.Resource.Id.resumeButton);
        }
    }
}
