/*
 * Public home screen for users who are not logged in. Taps on its buttons and panels send
 * analytics events and call a PublicHomePresenter. The activity implements IPublicHomeView, whose
 * Navigate methods open the login, registration, payment and report screens. The order of steps in
 * OnCreate matters: views are looked up before any handler is attached, and a simulated tap on the
 * people button comes last, so the person/business toggle starts in the person state. Meanwhile a
 * background task fetches user consents, retrying once, and caches them as JSON in
 * DataManager.UserConsents.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Common.functions;
using Data.models.Request.User.Create;
using QuavaTia.Droid.App;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Login;
using QuavaTia.Droid.App.Register;
using QuavaTia.Droid.Modules.Constants;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.ValidateSupply;
using QuavaTia.Droid.Modules.PublicZone.Payment.ValidateSupply;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PublicZone.PublicHome
{
    /// <summary>
    /// Locked to portrait. Orientation and screen-size changes are declared as handled, so Android
    /// does not recreate the activity for them and does not rerun OnCreate's startup tap and
    /// consent fetch.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/ThemeNoToolbarHomePublic",
    ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
    ScreenOrientation = ScreenOrientation.Portrait)]
    public class PublicHomeActivity : BaseActivity, IPublicHomeView
    {
        private Button loginButton;
        private Button registerButton;
        private Button businessregisterButton;
        private Button peopleButton;
        private Button businessButton;
        private PublicHomePresenter publicHomePresenter;
        private LinearLayout reportLinearLayout;
        private LinearLayout paymentLinearLayout;
        /// <summary>
        /// Written only by the people and business toggle handlers and read by NavigateToRegister.
        /// It is false right after OnCreate because of the simulated people tap.
        /// </summary>
        private bool isB2BSelected;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.dialog_public_home;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // A stored preference flag decides whether a loading dialog appears before the layout
            // is built. When the key is absent, the flag defaults to false and nothing is shown.
            Boolean checkView = Preferences.Get("checkLoginWithFacebook", false);

            if (checkView)
            {
                LoadingDialog.ViewDialogoLoading(this);
            }

            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            SetContentView(ProvideLayoutId());
            NavigationConstants.ACTIVE_ZONE = "PUBLIC_ZONE";
            publicHomePresenter = new PublicHomePresenter(this);
            // Must run before the handlers below are attached, because they dereference the fields
            // this call fills.
            FindViews();
            loginButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Home_público", "Tap", "Iniciar sesión");
                publicHomePresenter.OnClickedLoginButton();

            };
            registerButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Home_público", "Tap", "Registrar");
                AdobeHelper.TrackEvent(false, "registration-click");
                publicHomePresenter.OnClickedRegisterButton();
            };
            businessregisterButton.Click += (a, b) =>
            {
            };
            reportLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Home_público", "Tap", "Falla en el hogar");
                publicHomePresenter.OnClickedReportButton();
            };
            paymentLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Home_público", "Tap", "Realizar pago");
                AdobeHelper.TrackEvent(false, "payment-start");
                AdobeHelper.TrackPaymentPublicZoneClickRealizarPago(false, "clickRealizarPago");
                publicHomePresenter.OnClickedPaymentButton();
            };
            // Selects the person option. The chosen button gets the plain background with black
            // text and the other gets the filled background with white text. The business handler
            // mirrors this, so exactly one of the two looks selected after any tap.
            peopleButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Home_público", "Tap", "Registrar persona");
                isB2BSelected = false;
                publicHomePresenter.OnClickedpeopleButton();

                peopleButton.SetTextColor(Android.Graphics.Color.Black);
                peopleButton.SetBackgroundResource(Resource.Drawable.bkg_button);
                businessButton.SetTextColor(Android.Graphics.Color.White);
                businessButton.SetBackgroundResource(Resource.Drawable.bkg_button_filled);
            };
            businessButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Home_público", "Tap", "Registrar empresa");
                isB2BSelected = true;
                publicHomePresenter.OnClickedbusinessButton();
                businessButton.SetTextColor(Android.Graphics.Color.Black);
                businessButton.SetBackgroundResource(Resource.Drawable.bkg_button);
                peopleButton.SetTextColor(Android.Graphics.Color.White);
                peopleButton.SetBackgroundResource(Resource.Drawable.bkg_button_filled);
            };
            // Hidden on this screen, so users cannot tap it.
            businessregisterButton.Visibility = Android.Views.ViewStates.Gone;
            // OnCreate does not wait for the consent fetch. It runs on a thread-pool thread and
            // touches no views.
            Task.Run(async () => {
                await RetrieveConsentsService();
            });
            // This simulated tap comes after every handler is attached. Like a real tap, it sets
            // isB2BSelected to false, styles the toggle, sends the "Registrar persona" event and
            // calls the presenter.
            peopleButton.PerformClick();
        }

        /// <summary>
        /// Does nothing while offline. Otherwise it requests consents with a fixed group, channel
        /// and language, and tries exactly once more if the first call fails. A successful response
        /// body is serialized to JSON and cached. If both attempts fail, DataManager.UserConsents
        /// keeps whatever value it had before.
        /// </summary>
        private async Task RetrieveConsentsService()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                RetrieveConsentsRequest request = CreateConsentsRequest("48", "EVVANIX_APP_COL", "es_ES");

                var response = await Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.Instance.RetrieveConsents(request);

                if (response.Success)
                {
                    // The cache holds a JSON string, not the response object, so readers must
                    // deserialize it.
                    string responseBody = JsonConvert.SerializeObject(response.ResponseBody);

                    DataManager.UserConsents = responseBody;
                }
                else if (!response.Success)
                {
                    response = await Bussiness.Base.BusinessBase<Bussiness.Facade.UserBusinessFacade>.Instance.RetrieveConsents(request);

                    if (response.Success)
                    {
                        string responseBody = JsonConvert.SerializeObject(response.ResponseBody);

                        DataManager.UserConsents = responseBody;
                    }
                }
            }
        }

        private RetrieveConsentsRequest CreateConsentsRequest(string group, string channel, string language)
        {
            RetrieveConsentsRequest request = new RetrieveConsentsRequest {

                Group = group,

                Channel = channel,

                Language = language
            };

            return request;
        }


        protected override void OnResume()
        {
            base.OnResume();
            // Reported on every resume, so coming back from a screen opened here counts as another
            // view.
            SendAnalyticsScreen(this, "Home público");
        }

        public void NavigateToLogin()
        {
            Intent intent = new Intent(this, typeof(LoginActivity));
            Navigate(intent);
        }

        public void NavigateToPayment()
        {
            Intent intent = new Intent(this, typeof(ValidateSupplyPaymentActivity));
            Navigate(intent);
        }

        public void NavigateToReport()
        {
            Intent intent = new Intent(this, typeof(ValidateSupplyActivity));
            Navigate(intent);
        }

        public void NavigateToRegister()
        {
            Intent intent = new Intent(this, typeof(CheckInActivity));
            // Passes the toggle state as a boolean extra under REGISTER_SELECT. True means the
            // business option was selected.
            intent.PutExtra("REGISTER_SELECT", isB2BSelected);
            Navigate(intent);
        }

        public void NavigateToPeopleRegister()
        {
            Intent intent = new Intent(this, typeof(RegistrationFastActivity));
            Navigate(intent);
        }

        public void NavigateToBusinessRegister()
        {
            Intent intent = new Intent(this, typeof(CheckInBusinessActivity));
            Navigate(intent);
        }

        /// <summary>
        /// Each navigation starts a new activity on top of this one without finishing it, so Back
        /// returns to this screen.
        /// </summary>
        private void Navigate(Intent intent)
        {
            this.StartActivity(intent);
        }

        private void FindViews()
        {
            loginButton = FindViewById<Button>(Resource.Id.btn_login);
            registerButton = FindViewById<Button>(Resource.Id.btn_register);
            businessregisterButton = FindViewById<Button>(Resource.Id.btn_register_business);
            reportLinearLayout = FindViewById<LinearLayout>(Resource.Id.linear_report);
            paymentLinearLayout = FindViewById<LinearLayout>(Resource.Id.linear_payment);
            peopleButton = FindViewById<Button>(Resource.Id.btn_people);
            businessButton = FindViewById<Button>(Resource.Id.btn_business);
        }

        protected override void OnDestroy()
        {
            // Releases the presenter before the base activity is torn down.
            publicHomePresenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
