/*
 * Runs the three steps of a public-place emergency report in one container, tracking the visible
 * step in activeFragment. ShowReportView and ShowSumaryView receive the data their step needs: the
 * chosen address, and then the created request. OnBackPressed picks its action from the type of
 * activeFragment. Leaving from the summary brings HomeActivity forward with ClearTop and finishes
 * this activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Data.models.Request.Case.Create;
using Data.models.Response.Case.Create;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Map;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Report;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Summary;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency
{
    /// <summary>
    /// Emergency in a public place: the user marks the place on the map, reports it, and sees the
    /// case number. Each step is a fragment; back from the report returns to the map. Portrait
    /// only.
    /// </summary>
    [Activity(Label = "PublicEmergencyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PublicEmergencyActivity : BaseActivity, IPublicEmergencyView
    {
        /// <summary>
        /// The only record of the current step, since OnBackPressed switches on its type. Each Show
        /// method must set it after committing.
        /// </summary>
        private Fragment activeFragment;

        public override int ProvideLayoutId() => Resource.Layout.activity_emergency;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            ShowMapView();
        }

        public void ShowMapView()
        {
            // Looked up by tag so that a map hidden behind the report is shown again instead of
            // being recreated; the first call adds it.
            var fragment = SupportFragmentManager.FindFragmentByTag(EmergencyMapFragment.TAG);
            var transaction = SupportFragmentManager.BeginTransaction();
            if (fragment == null)
            {
                fragment = EmergencyMapFragment.NewInstance();
                transaction.Add(Resource.Id.emergency_container, fragment, EmergencyMapFragment.TAG);
            }
            else
            {
                transaction.Show(fragment);
            }
            // For example, map, then report, then back: the map is found and shown, the report is
            // removed, and activeFragment becomes the map again. The map never removes itself
            // because it equals activeFragment.
            if (activeFragment != null && activeFragment != fragment)
            {
                transaction.Remove(activeFragment);
            }
            transaction.Commit();
            activeFragment = fragment;
        }

        /// <summary>
        /// The map stays behind the report, hidden, so going back keeps its position.
        /// </summary>
        public void ShowReportView(DireccionXY direccionXY)
        {
            var fragment = EmergencyReportFragment.NewInstance(direccionXY);
            var transaction = SupportFragmentManager.BeginTransaction();
            // Added on top rather than replacing, so the map instance survives.
            transaction.Add(Resource.Id.emergency_container, fragment, EmergencyReportFragment.TAG);
            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }
            transaction.Commit();
            activeFragment = fragment;
        }

        /// <summary>
        /// Once the case exists the earlier steps are dropped; only the summary remains.
        /// </summary>
        public void ShowSumaryView(NewRequestBody newRequestBody, DireccionXY direccionXY)
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            // Either fragment may be missing, e.g. if the map was never added, hence the null
            // check.
            foreach (var fragment in new[] { SupportFragmentManager.FindFragmentByTag(EmergencyMapFragment.TAG), SupportFragmentManager.FindFragmentByTag(EmergencyReportFragment.TAG) })
            {
                if (fragment != null)
                {
                    transaction.Remove(fragment);
                }
            }
            var summary = EmergencySummaryFragment.NewInstance(newRequestBody, direccionXY);
            transaction.Add(Resource.Id.emergency_container, summary, EmergencySummaryFragment.TAG);
            transaction.Commit();
            activeFragment = summary;
        }

        public override void OnBackPressed()
        {
            // Report goes back to the map and summary goes home. The map, or no fragment at all,
            // finishes the activity.
            if (activeFragment is EmergencyReportFragment)
            {
                ShowMapView();
            }
            else if (activeFragment is EmergencySummaryFragment)
            {
                NavigateToResume();
            }
            else
            {
                Finish();
            }
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop closes any activities above an existing HomeActivity in the task instead of
            // stacking a new one on top.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }
    }
}
