/*
 * Hosts the scheduled outages map fragment: OnCreate sets the layout and then adds the fragment
 * into its container.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule.Map;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule
{
    /// <summary>
    /// Hosts the scheduled outages map, which brings its own toolbar. Portrait only.
    /// </summary>
    [Activity(Label = "BlackoutScheduleActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class BlackoutScheduleActivity : BaseActivity, IBlackoutScheduleView
    {
        public override int ProvideLayoutId() => Resource.Layout.activity_blackout_schedule;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The container must be in the layout before the fragment transaction targets it.
            SetContentView(ProvideLayoutId());
            ShowMapView();
        }

        public void ShowMapView()
        {
            // After a recreation the fragment manager restores the map fragment by its tag, so a
            // second copy is not added.
            if (SupportFragmentManager.FindFragmentByTag(BlackoutScheduleMapFragment.TAG) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.blackout_schedule_container, new BlackoutScheduleMapFragment(), BlackoutScheduleMapFragment.TAG);
            transaction.Commit();
        }
    }
}
