/*
 * Acts as the view of EmergencyPresenter for the emergency menu tab. FindViews collects the title
 * bar through the base class and the four option rows. OnViewCreated then builds the presenter and
 * wires the title bar and rows to it. Each row tap goes through SetTap, which logs an analytics
 * tap under ScreenName before calling the presenter, and the presenter calls back one Navigate
 * method. Each of those starts a single activity. OnDestroy releases the presenter's reference to
 * this fragment.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.App.StreetLighting;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency
{
    /// <summary>
    /// Emergency tab of the private home: a power failure at one of the user's supplies, an
    /// emergency in a public place, street lighting and the scheduled outages. Back returns to the
    /// summary tab.
    /// </summary>
    public class EmergencyFragment : HomeTabFragment, IEmergencyView
    {
        public const string TAG = "EmergencyFragment";

        private EmergencyPresenter presenter;
        private LinearLayout blackoutLinearLayout;
        private LinearLayout emergencyLinearLayout;
        private LinearLayout streetLightingLinearLayout;
        private LinearLayout blackoutScheduleLinearLayout;

        /// <summary>
        /// HomeTabFragment uses this both as the analytics screen name on resume and as the
        /// category of every tap event sent by SetTap.
        /// </summary>
        protected override string ScreenName => "Emergencias";

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_emergency_view;
        }

        public override void FindViews(View view)
        {
            // The base call finds the title and back row that SetTitleBar later writes to. Without
            // it they stay null.
            base.FindViews(view);
            blackoutLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.blackoutLinearLayout);
            emergencyLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emergencyLinearLayout);
            streetLightingLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.streetLightingLinearLayout);
            blackoutScheduleLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.blackoutScheduleLinearLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter must exist before the next two calls, because they pass its methods as
            // delegates, and binding a method of a null presenter throws.
            presenter = new EmergencyPresenter(this);
            SetTitleBar(Resource.String.emergency_toolbar_text, presenter.OnClickedBackButton);
            SetFieldsEvents();
        }

        private void SetFieldsEvents()
        {
            // The string arguments are the analytics event labels, sent just before the presenter
            // is called.
            SetTap(blackoutLinearLayout, "Falla en el hogar", presenter.OnClickedBlackout);
            SetTap(emergencyLinearLayout, "Emergencia en vía pública", presenter.OnClickedEmergency);
            SetTap(streetLightingLinearLayout, "Alumbrado público", presenter.OnClickedStreetLighting);
            SetTap(blackoutScheduleLinearLayout, "Cortes programados", presenter.OnClickedBlackoutSchedule);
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

        public override void OnDestroy()
        {
            // Null-conditional because OnViewCreated, and so the presenter, may never have run.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
