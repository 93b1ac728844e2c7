/*
 * Runs a self-reading flow for one meter task. It reads a serialized task response and a token
 * from the launching intent, keeps them in fields, and exposes them through getters to the
 * fragments it swaps into one container. The presenter opens the carousel, and the Show* methods
 * switch between the carousel, reading-steps, summary and out-of-range error fragments. A shared
 * tag field records which fragment is current, so back presses can be routed to the reading-steps
 * fragment while it is on screen. The activity also asks for a single location fix and keeps the
 * last latitude and longitude for later reads.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using Common.functions;

using Data.models.Response.SelfReading;

using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Carousel;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages;
using QuavaTia.Droid.Modules.PrivateZone.Resume.Summary;
using QuavaTia.Droid.Modules.Utils;

using Realms;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using static Android.Content.PM.PackageManager;
using AndroidX.Core.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Summary;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading
{
    [Activity(Label = nameof(MeterReadingActivity),
        Theme = "@style/AppTheme",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class MeterReadingActivity : BaseActivity, IMeterReadingView, ILocationListener
    {
        /// <summary>
        /// Created in OnCreate with this activity as its view, and told to drop that view in
        /// OnDestroy.
        /// </summary>
        MeterReadingPresenter presenter;

        /// <summary>
        /// Fragment currently on screen. Each Show* method hides it in the same transaction that
        /// shows the next one, so only one fragment stays visible.
        /// </summary>
        Fragment activeFragment;
        TextView titleTextView;
        TextView supplyUserAddressTextView;
        TextView supplyClientNumberTextView;
        LinearLayout backLinearLayout;

        /// <summary>
        /// Tag of the last fragment shown. OnBackPressed compares it to decide whether the
        /// reading-steps fragment handles the back press.
        /// </summary>
        string fragmentTag;

        /// <summary>
        /// Intent extra keys. RestartActivity and NavigateToMeterReading write the same keys that
        /// GetExtras reads, so a relaunch carries the same task and token.
        /// </summary>
        public const string EXTRA_ALTASK = "getAlTask";
        public const string EXTRA_TOKEN = "tokenID";

        /// <summary>
        /// Kept whole after deserializing so it can be serialized again when the screen is
        /// relaunched.
        /// </summary>
        GetALTasksResponse getAlTask;
        string meterSerialNumber;
        string taskId;
        List<TaskDTOsItemResponse> readingInfoList;
        string billingCycle;
        string tokenId;

        LocationManager locationManager;
        /// <summary>
        /// Used as the minimum time between location updates in milliseconds and, cast to float, as
        /// the minimum distance in meters.
        /// </summary>
        private static long TIME_UPDATES_GPS = 3000; // milliseconds
        /// <summary>
        /// Request code sent with the fine-location permission request.
        /// </summary>
        private const int REQUEST_LOCATION = 100;
        /// <summary>
        /// Both coordinates stay 0 until the first fix arrives through OnLocationChanged.
        /// </summary>
        double latitude;
        double longitude;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_meter_reading;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());

            // Views must be looked up before SetToolbar, the supply bar and SetFieldsEvents write
            // to them.
            FindViews();
            // Fetched here so that HasGPSAccess and StartGPS can use it later.
            locationManager = (LocationManager)GetSystemService(LocationService);
            presenter = new MeterReadingPresenter(this);
            presenter.StartMeterCarouselView();
            SetToolbar();
            presenter.LoadSupplyBar();
            SetFieldsEvents();

            // The task fields stay null until this call. The carousel transaction committed above
            // is applied asynchronously, so its fragment is attached only after OnCreate returns.
            GetExtras();

        }

        private void GetExtras()
        {
            // Both extras must be present. Only the first task DTO is used, and an empty taskDTOs
            // list makes FirstOrDefault return null, so reading taskId throws.
            getAlTask = Newtonsoft.Json.JsonConvert.DeserializeObject<GetALTasksResponse>(Intent.Extras.GetString(EXTRA_ALTASK));
            taskId = getAlTask.Body.taskDTOs.FirstOrDefault().taskId;
            meterSerialNumber = getAlTask.Body.taskDTOs.FirstOrDefault().meterSerialNumber;
            readingInfoList = getAlTask.Body.taskDTOs.FirstOrDefault().readingInfoItems;
            billingCycle = getAlTask.Body.taskDTOs.FirstOrDefault().billingCycle;
            tokenId = Intent.Extras.GetString(EXTRA_TOKEN);
        }

        /// <summary>
        /// Starts a fresh instance of this screen with the same task and token, passes zero
        /// resources to turn off the transition animation, and finishes this one. The flow then
        /// begins again at the carousel.
        /// </summary>
        public void RestartActivity()
        {
            string alTask = Newtonsoft.Json.JsonConvert.SerializeObject(getAlTask);
            var intent = new Intent(this, typeof(MeterReadingActivity));
            intent.PutExtra(EXTRA_ALTASK, alTask);
            intent.PutExtra(EXTRA_TOKEN, tokenId);

            StartActivity(intent);
            OverridePendingTransition(0, 0);
            Finish();
        }

        private void SetToolbar()
        {
            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
            titleTextView.Text = Resources.GetString(Resource.String.str_meterReadingTitle);
        }

        public void ShowSupplyBar(string address, string supplyNumber)
        {
            supplyUserAddressTextView.Text = address;
            // Shows the supply number, a hyphen, and then the check digit that
            // ValidationUtility.AddCheckDigitCol computes from that number.
            supplyClientNumberTextView.Text = $"Nº de cliente {supplyNumber}-{ValidationUtility.AddCheckDigitCol(supplyNumber)}";
        }

        public void NavigateToResume()
        {
            var homeIntent = new Intent(this, typeof(HomeActivity));
            // ClearTop removes the activities above an existing HomeActivity, so this screen
            // leaves the stack when home is reached.
            homeIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            StartActivity(homeIntent);
        }

        public void NavigateToMeterReading()
        {
            var shipMeterReadingIntent = new Intent(this, typeof(MeterReadingActivity));
            shipMeterReadingIntent.PutExtra(EXTRA_ALTASK, Newtonsoft.Json.JsonConvert.SerializeObject(getAlTask));
            shipMeterReadingIntent.PutExtra(EXTRA_TOKEN, tokenId);
            // Carries the same extras as RestartActivity, plus the ClearTop and NewTask flags.
            // This instance finishes before the new one is started.
            shipMeterReadingIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            Finish();
            StartActivity(shipMeterReadingIntent);
        }

        private void LoadToolbar()
        {
            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
        }

        private void SetFieldsEvents()
        {
            LoadToolbar();

            // The toolbar back button goes through the presenter, which calls GoBack and therefore
            // OnBackPressed.
            backLinearLayout.Click += (a, b) =>
            {
                presenter.OnBackButtonClicked();
            };
        }

        public override void OnBackPressed()
        {
            // While the reading-steps fragment is current, that fragment handles back through its
            // own GoBack. Any other fragment gets the default behaviour, which pops the back stack
            // or finishes the activity.
            if (fragmentTag == MeterReadingPagesFragment.TAG)
            {
                var MeterPhotoFragment = SupportFragmentManager.FindFragmentByTag(MeterReadingPagesFragment.TAG);
                (MeterPhotoFragment as MeterReadingPagesFragment).GoBack();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void GoBackFromSteps()
        {
            // Calls the base implementation directly and skips the override above, so the steps
            // fragment can leave without its own GoBack being called again.
            base.OnBackPressed();
        }

        public void GoBack()
        {
            OnBackPressed();
        }
        public void RemoveFragment()
        {
            // The count is read once because PopBackStack only schedules a pop. One call per entry
            // empties the whole back stack.
            int count = SupportFragmentManager.BackStackEntryCount;
            for (int i = 0; i < count; ++i)
            {
                SupportFragmentManager.PopBackStack();
            }
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }

        public void ShowMeterCarouselView()
        {
            // Looks the carousel up by tag. A new one is added to the container without a back
            // stack entry. An existing one is shown again and the transaction goes on the back
            // stack, so pressing back undoes this switch.
            var transaction = SupportFragmentManager.BeginTransaction();

            var meterCarousel = SupportFragmentManager.FindFragmentByTag(MeterReadingCarouselFragment.TAG);

            fragmentTag = MeterReadingCarouselFragment.TAG;

            if (meterCarousel == null)
            {
                meterCarousel = new MeterReadingCarouselFragment();
                transaction.Add(Resource.Id.mainFlContentMeterReadingView, meterCarousel, MeterReadingCarouselFragment.TAG);
            }
            else
            {
                transaction.AddToBackStack(fragmentTag);
                transaction.Show(meterCarousel);
            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }
            transaction.Commit();
            activeFragment = meterCarousel;
        }

        public void ShowMeterReadingStepView()
        {
            // Uses the same add-or-show pattern as the carousel. Setting fragmentTag here is what
            // makes OnBackPressed forward back presses to this fragment.
            var transaction = SupportFragmentManager.BeginTransaction();

            var meterPhoto = SupportFragmentManager.FindFragmentByTag(MeterReadingPagesFragment.TAG);

            fragmentTag = MeterReadingPagesFragment.TAG;

            if (meterPhoto == null)
            {
                meterPhoto = new MeterReadingPagesFragment();
                transaction.Add(Resource.Id.mainFlContentMeterReadingView, meterPhoto, MeterReadingPagesFragment.TAG);
            }
            else
            {
                transaction.AddToBackStack(fragmentTag);
                transaction.Show(meterPhoto);
            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }
            transaction.Commit();
            activeFragment = meterPhoto;
        }

        public void ShowSumaryView()
        {
            // Unlike the carousel and steps views, no back stack entry is ever added here, so back
            // cannot undo a switch to the summary.
            var transaction = SupportFragmentManager.BeginTransaction();

            var summary = SupportFragmentManager.FindFragmentByTag(MeterReadingSummaryFragment.TAG);

            fragmentTag = MeterReadingSummaryFragment.TAG;

            if (summary == null)
            {
                summary = new MeterReadingSummaryFragment();
                transaction.Add(Resource.Id.mainFlContentMeterReadingView, summary, MeterReadingSummaryFragment.TAG);
            }
            else
            {
                transaction.Show(summary);
            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }
            transaction.Commit();
            activeFragment = summary;
        }

        public void ShowOutRangeView()
        {
            // Switched like the summary, with no back stack entry. Its retry button calls
            // RestartActivity.
            var transaction = SupportFragmentManager.BeginTransaction();

            var outRangeError = SupportFragmentManager.FindFragmentByTag(MeterReadingOutRangeErrorFragment.TAG);

            fragmentTag = MeterReadingOutRangeErrorFragment.TAG;

            if (outRangeError == null)
            {
                outRangeError = new MeterReadingOutRangeErrorFragment();
                transaction.Add(Resource.Id.mainFlContentMeterReadingView, outRangeError, MeterReadingOutRangeErrorFragment.TAG);
            }
            else
            {
                transaction.Show(outRangeError);
            }

            if (activeFragment != null)
            {
                transaction.Hide(activeFragment);
            }
            transaction.Commit();
            activeFragment = outRangeError;
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Getters read by the hosted fragments. Task values are null before GetExtras runs, and
        /// the coordinates are 0 before a fix arrives.
        /// </summary>
        public string GetTokenId()
        {
            return tokenId;
        }

        public string GetTaskId()
        {
            return taskId;
        }

        public double GetLatitude()
        {
            return latitude;
        }

        public double GetLongitude()
        {
            return longitude;
        }

        public string GetMeterSerialNumber()
        {
            return meterSerialNumber;
        }

        public List<TaskDTOsItemResponse> GetReadingInfoList()
        {
            return readingInfoList;
        }

        public string GetbillingCycle()
        {
            return billingCycle;
        }


        // Permisos de uso
        public bool HasGPSAccess()
        {
            // Checks only whether the GPS provider is switched on, not whether the app holds
            // location permission.
            return locationManager.IsProviderEnabled("gps");
        }

        /// <summary>
        /// Android reports the outcome through the permission-result callback with REQUEST_LOCATION
        /// as the request code.
        /// </summary>
        public void RequestPermision()
        {
            // Request for permision finelocalization
            RequestPermissions(new string[] { Manifest.Permission.AccessFineLocation }, REQUEST_LOCATION);
        }

        public bool HasLocalizationAccess()
        {

            // Only fine location counts, so coarse-only access returns false.
            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                return true;
            }
            return false;
        }

        private void GetPosition(string provider)
        {
            Android.Locations.Location getLocation = locationManager.GetLastKnownLocation(provider);
            // Seeds the coordinates from the provider's cached fix. A null fix, or one with
            // latitude or longitude exactly 0, is ignored. A valid fix goes through
            // OnLocationChanged, which also removes the updates just requested.
            if (getLocation != null && getLocation.Latitude != 0 && getLocation.Longitude != 0)
            {
                OnLocationChanged(getLocation);
            }
        }


        /// <summary>
        /// Uses the network provider when it is enabled and falls back to GPS otherwise.
        /// Fine-location permission is required, because RequestLocationUpdates throws a
        /// SecurityException without it.
        /// </summary>
        public void StartGPS()
        {
            // Verify network provider
            bool network = locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            if (network)
            {
                // network device
                locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, TIME_UPDATES_GPS, (float)TIME_UPDATES_GPS, this); //background "min time", "min distance"
                GetPosition(LocationManager.NetworkProvider);
            }
            else
            {
                // GPS device
                locationManager.RequestLocationUpdates(LocationManager.GpsProvider, TIME_UPDATES_GPS, (float)TIME_UPDATES_GPS, this);
                GetPosition(LocationManager.GpsProvider);
            }
        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // Keeps only the first fix. Updates are removed right after it is stored, so a new
            // position needs another StartGPS call.
            LatLng latitudeLongitude = new LatLng(location.Latitude, location.Longitude);
            latitude = latitudeLongitude.Latitude;
            longitude = latitudeLongitude.Longitude;
            locationManager.RemoveUpdates(this);
        }

        /// <summary>
        /// Empty implementations required by ILocationListener.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }
    }
}
