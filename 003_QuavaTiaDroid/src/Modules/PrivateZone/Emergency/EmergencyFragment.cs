using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.App.StreetLighting;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency
{
    /// <summary>
    /// Emergency tab of the private home: a power failure at one of the user's supplies, an
    /// emergency in a public place, street lighting and the scheduled outages. Back returns to the
    /// summary tab.
    /// </summary>
    public class EmergencyFragment : BaseFragment, IEmergencyView
    {
        public const string TAG = "EmergencyFragment";

        private EmergencyPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout blackoutLinearLayout;
        private LinearLayout emergencyLinearLayout;
        private LinearLayout streetLightingLinearLayout;
        private LinearLayout blackoutScheduleLinearLayout;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_emergency_view;
        }

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            blackoutLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.blackoutLinearLayout);
            emergencyLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emergencyLinearLayout);
            streetLightingLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.streetLightingLinearLayout);
            blackoutScheduleLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.blackoutScheduleLinearLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new EmergencyPresenter(this);
            titleTextView.Text = Resources.GetString(Resource.String.emergency_toolbar_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            SetFieldsEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(Activity, "Emergencias");
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (a, b) => presenter.OnClickedBackButton();
            blackoutLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Emergencias", "Tap", "Falla en el hogar");
                presenter.OnClickedBlackout();
            };
            emergencyLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Emergencias", "Tap", "Emergencia en vía pública");
                presenter.OnClickedEmergency();
            };
            streetLightingLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Emergencias", "Tap", "Alumbrado público");
                presenter.OnClickedStreetLighting();
            };
            blackoutScheduleLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Emergencias", "Tap", "Cortes programados");
                presenter.OnClickedBlackoutSchedule();
            };
        }

        public void NavigateToBlackoutListSupply()
        {
            StartActivity(new Intent(Context, typeof(BlackoutListSupplyActivity)));
        }

        public void NavigateToEmergency()
        {
            StartActivity(new Intent(Context, typeof(PublicEmergencyActivity)));
        }

        /// <summary>
        /// Street lighting faults are reported through the customer chat; this screen explains it
        /// and opens the chat.
        /// </summary>
        public void NavigateToStreetLighting()
        {
            StartActivity(new Intent(Context, typeof(StreetLightingMessageActivity)));
        }

        public void NavigateToBlackoutSchedule()
        {
            StartActivity(new Intent(Context, typeof(BlackoutScheduleActivity)));
        }

        public void DoBack()
        {
            if (Activity is HomeActivity homeActivity)
                homeActivity.showConsumption();
        }

        public override void OnDestroy()
        {
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
