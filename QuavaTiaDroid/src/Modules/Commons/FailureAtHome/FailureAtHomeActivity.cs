using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bussiness.Facade;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Report;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicForm;
using QuavaTia.Droid.Modules.PublicZone.PublicHome;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.Commons.FailureAtHome
{
    /// <summary>
    /// Follow-up of a power failure at home for one supply, from the public zone or from the
    /// resume. An open ticket is shown with its four steps; without one the user goes on to the
    /// report form. Portrait only, and rotation does not recreate the screen.
    /// </summary>
    [Activity(Label = "@string/app_name",
              Theme = "@style/AppTheme",
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class FailureAtHomeActivity : BaseActivity, IFailureAtHomeView
    {
        /// <summary>
        /// Keys the callers use. SUPPLY holds the SupplyDetailBody as JSON and is handed on
        /// unchanged to the report form; PUBLIC_ZONE_DETAIL_FAILURE is only sent by the public
        /// zone.
        /// </summary>
        public const string EXTRA_SUPPLY = "SUPPLY";
        public const string EXTRA_SUPPLY_NUMBER = "SUPPLY_NUMBER";
        public const string EXTRA_PUBLIC_ZONE = "PUBLIC_ZONE_DETAIL_FAILURE";

        private TextView toolbarTitleTextView;
        private LinearLayout backLinearLayout;
        private TextView supplyNumberTextView;
        private LinearLayout contentLinearLayout;
        private TextView titleTextView;
        private TextView subtitleTextView;
        private ImageView infoTicketImageView;
        private ImageView firstStepImageView;
        private ImageView secondStepImageView;
        private ImageView thirdStepImageView;
        private ImageView fourthStepImageView;
        private TextView firstStepTextView;
        private TextView secondStepTextView;
        private TextView thirdStepTextView;
        private TextView fourthStepTextView;
        private Button goButton;

        private LoadingDialog loadingDialog;
        private FailureAtHomePresenter presenter;

        private string supply;
        private string supplyNumber;
        private bool isPublicZone;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_failure_at_home;
        }

        /// <summary>
        /// Views and extras are ready before the presenter loads, and the ticket content stays
        /// hidden until a ticket arrives.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            SearchComponents();
            GetInformationParam();
            loadingDialog = new LoadingDialog(this);
            presenter = new FailureAtHomePresenter(this);
            SetUpToolbar();
            SetInvisibleComponents();
            SetFieldsEvents();

            presenter.LoadInformationAsync(supplyNumber);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, isPublicZone ? "Falla en el hogar público - Seguimiento del reporte" : "Falla en el hogar - Seguimiento del reporte");
        }

        private void SetUpToolbar()
        {
            toolbarTitleTextView.Text = Resources.GetString(Resource.String.emergency_action_title);
            backLinearLayout.Visibility = ViewStates.Visible;
            supplyNumberTextView.Text = GetString(Resource.String.public_form_supply_number) + " " + supplyNumber;
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (a, b) =>
            {
                OnBackPressed();
            };

            infoTicketImageView.Click += (a, b) =>
            {
                OnClickInfoButton();
            };

            // The button leaves the follow-up for the zone's start: the public home, or the resume
            // that opened this screen.
            goButton.Click += (a, b) =>
            {
                if (isPublicZone)
                {
                    SendToHomePublic();
                }
                else
                {
                    SendToResumen();
                }
            };
        }

        #region IFailureAtHomeView

        public void SearchComponents()
        {
            toolbarTitleTextView = FindViewById<TextView>(Resource.Id.tolbarTitleTextView);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            supplyNumberTextView = FindViewById<TextView>(Resource.Id.numberSupplyTextView);
            contentLinearLayout = FindViewById<LinearLayout>(Resource.Id.failureAtHomeContentLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.lblTitleFailureAtHome);
            subtitleTextView = FindViewById<TextView>(Resource.Id.lblSubtitleFailureAtHome);
            infoTicketImageView = FindViewById<ImageView>(Resource.Id.imgButtoInfoNumberTicket);
            firstStepImageView = FindViewById<ImageView>(Resource.Id.iconStepFirst);
            secondStepImageView = FindViewById<ImageView>(Resource.Id.iconStepSecond);
            thirdStepImageView = FindViewById<ImageView>(Resource.Id.iconStepThirty);
            fourthStepImageView = FindViewById<ImageView>(Resource.Id.iconStepFour);
            firstStepTextView = FindViewById<TextView>(Resource.Id.labelValueStepFirst);
            secondStepTextView = FindViewById<TextView>(Resource.Id.labelValueStepSecond);
            thirdStepTextView = FindViewById<TextView>(Resource.Id.labelValueStepThirty);
            fourthStepTextView = FindViewById<TextView>(Resource.Id.labelValueStepFour);
            goButton = FindViewById<Button>(Resource.Id.failure_button_ir);
        }

        /// <summary>
        /// Both callers send SUPPLY and SUPPLY_NUMBER; the zone flag is false when absent.
        /// </summary>
        public void GetInformationParam()
        {
            supply = Intent.GetStringExtra(EXTRA_SUPPLY);
            supplyNumber = Intent.GetStringExtra(EXTRA_SUPPLY_NUMBER);
            isPublicZone = Intent.GetBooleanExtra(EXTRA_PUBLIC_ZONE, false);
        }

        /// <summary>
        /// Hides the ticket and the value of every step; each value shows up when the presenter
        /// sets it.
        /// </summary>
        public void SetInvisibleComponents()
        {
            contentLinearLayout.Visibility = ViewStates.Gone;
            firstStepTextView.Visibility = ViewStates.Gone;
            secondStepTextView.Visibility = ViewStates.Gone;
            thirdStepTextView.Visibility = ViewStates.Gone;
            fourthStepTextView.Visibility = ViewStates.Gone;
        }

        public void SetTextAndInformation(string NumberTicket)
        {
            titleTextView.Text = GetString(isPublicZone ? Resource.String.failure_at_home_msm_found_public : Resource.String.failure_at_home_msm_found);
            subtitleTextView.Text = GetString(Resource.String.failure_at_home_case_number) + " " + NumberTicket;
            goButton.Text = GetString(isPublicZone ? Resource.String.failure_at_home_msm_button_found_public : Resource.String.failure_at_home_msm_button_found);
            contentLinearLayout.Visibility = ViewStates.Visible;
        }

        public void SetFirstStep(string value)
        {
            ShowStep(firstStepImageView, firstStepTextView, value);
        }

        public void SetSecondStep(string value)
        {
            ShowStep(secondStepImageView, secondStepTextView, value);
        }

        public void SetThirtyStep(string value)
        {
            ShowStep(thirdStepImageView, thirdStepTextView, value);
        }

        /// <summary>
        /// Marks the restoration step as reached and hands its value line to SetHourColor, which
        /// writes the time.
        /// </summary>
        public TextView SetFourtyStep()
        {
            fourthStepImageView.SetImageResource(Resource.Drawable.ic_24_check_filled_success);
            fourthStepTextView.Visibility = ViewStates.Visible;
            return fourthStepTextView;
        }

        /// <summary>
        /// The projected restoration time is the one to watch, so it is written in the highlight
        /// colour.
        /// </summary>
        public void SetHourColor(TextView view, string text)
        {
            view.Text = text;
            view.SetTextColor(GetColorStateList(Resource.Color.primaryblue));
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// No open ticket: the report form takes over with the same supply extras; in the private
        /// zone its own report, with the session's data instead of the contact form. This screen is
        /// closed, so Back from the form returns to the screen that opened it. The private zone's
        /// supplies carry no detail, so it is looked up first, as the public zone's client-number
        /// step does.
        /// </summary>
        public async void SentToReport()
        {
            if (!isPublicZone && JsonConvert.DeserializeObject<SupplyDetailBody>(supply ?? "null") == null)
            {
                ServiceResponse response = await SupplyBusinessFacade.Instance.SupplyDetail(supplyNumber, "8");
                if (response.Success)
                {
                    supply = JsonConvert.SerializeObject(((SupplyDetailResponse)response.ResponseBody).Body);
                }
            }
            var intent = new Intent(this, isPublicZone ? typeof(PublicFormActivity) : typeof(BlackoutReportActivity));
            intent.PutExtra(PublicFormActivity.EXTRA_SUPPLY, supply);
            intent.PutExtra(PublicFormActivity.EXTRA_SUPPLY_NUMBER, supplyNumber);
            StartActivity(intent);
            Finish();
        }

        public void SendToResumen()
        {
            Finish();
        }

        /// <summary>
        /// ClearTop with NewTask brings the public home back and drops the screens above it.
        /// </summary>
        public void SendToHomePublic()
        {
            var intent = new Intent(this, typeof(PublicHomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            StartActivity(intent);
        }

        public void OnClickInfoButton()
        {
            SendAnalyticsEvent(isPublicZone ? "Falla_en_el_hogar_público" : "Falla_en_el_hogar", "Tap", "Información del ticket");
            presenter.OnClickedInfoButton();
        }

        public void NavigateFailureInfo()
        {
            var intent = new Intent(this, typeof(FailureAtHomeInfoActivity));
            intent.PutExtra(FailureAtHomeInfoActivity.EXTRA_CASE, presenter.SerializeObjectCaseSearchToDetailBody());
            StartActivity(intent);
        }

        #endregion

        private void ShowStep(ImageView icon, TextView valueTextView, string value)
        {
            icon.SetImageResource(Resource.Drawable.ic_24_check_filled_success);
            valueTextView.Text = value;
            valueTextView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The presenter lets go of the view first, so a load that ends later does not touch the
        /// closed dialog.
        /// </summary>
        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
