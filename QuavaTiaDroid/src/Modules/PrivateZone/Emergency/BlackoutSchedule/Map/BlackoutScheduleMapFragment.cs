/*
 * Shows scheduled power outages as map markers, behind three gates: location permission, GPS and
 * connectivity. The fragment forwards every user event and map callback to the presenter, and
 * exposes methods the presenter calls back, starting with ValidateLocalizationPermission in
 * OnViewCreated. Once SetUpMapAsync requests the map, OnMapReady stores it; only then do the
 * marker, camera and location methods have a map to work on. Markers carry their list index as a
 * string tag, which the blackouts dictionary maps back to the outage when the presenter asks on a
 * tap. ShowState keeps one of the three state panels visible at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Data.models.Response.Maps;
using Plugin.Connectivity;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api;
using static QuavaTia.Droid.Modules.Utils.AppSettingsDialog;
using AppSettingsDialog = QuavaTia.Droid.Modules.Utils.AppSettingsDialog;
using LoadingDialog = QuavaTia.Droid.Modules.Utils.LoadingDialog;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.BlackoutSchedule.Map
{
    /// <summary>
    /// Map of the scheduled outages. Each outage is a marker; tapping it shows its place, address
    /// and dates below the map. An address can be searched to move the map.
    /// </summary>
    public class BlackoutScheduleMapFragment : BaseFragment, IBlackoutScheduleMapView, IOnMapReadyCallback, GoogleMap.IOnMarkerClickListener, IAppSettingsView
    {
        public const string TAG = "BlackoutScheduleMapFragment";
        /// <summary>
        /// Request code of the location permission; OnRequestPermissionsResult hands any other code
        /// to the base class.
        /// </summary>
        private const int REQUEST_LOCATION = 3;
        /// <summary>
        /// Camera zoom used both for the user's last position and for a searched address.
        /// </summary>
        private const int ZOOM = 15;

        private BlackoutScheduleMapPresenter presenter;
        private GoogleMap googleMap;
        private LocationManager locationManager;
        private LoadingDialog loadingDialog;
        private AppSettingsDialog appSettingsDialog;
        /// <summary>
        /// Lookup from marker tag to outage, rebuilt together with the markers. For a list of three
        /// the keys are "0", "1" and "2".
        /// </summary>
        private readonly Dictionary<string, BlackouSchedule> blackouts = new Dictionary<string, BlackouSchedule>();
        /// <summary>
        /// The state panel shown last; null until the first ShowState call.
        /// </summary>
        private View currentView;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private MapView googleMapView;
        private RelativeLayout mapContentRelativeLayout;
        private RelativeLayout notGPSRelativeLayout;
        private Button enableGPSButton;
        private LinearLayout notConnectionLinearLayout;
        private Button notConnectionRetryButton;
        private AutoCompleteTextView searchAutoCompleteTextView;
        private TextView headerTextView;
        private LinearLayout bottomInfoLayout;
        private TextView placeTextView;
        private TextView addressTextView;
        private TextView datesTextView;

        public override int ProvideLayoutId() => Resource.Layout.fragment_blackout_schedule_map;

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            googleMapView = view.FindViewById<MapView>(Resource.Id.googleMapView);
            mapContentRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.mapContentRelativeLayout);
            notGPSRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.notGPSRelativeLayout);
            enableGPSButton = view.FindViewById<Button>(Resource.Id.enableGPSButton);
            notConnectionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notConnectionLinearLayout);
            notConnectionRetryButton = view.FindViewById<Button>(Resource.Id.notConnectionRetryButton);
            searchAutoCompleteTextView = view.FindViewById<AutoCompleteTextView>(Resource.Id.searchAutoCompleteTextView);
            headerTextView = view.FindViewById<TextView>(Resource.Id.blackoutScheduleHeaderTextView);
            bottomInfoLayout = view.FindViewById<LinearLayout>(Resource.Id.bottomInfoLayout);
            placeTextView = view.FindViewById<TextView>(Resource.Id.blackoutSchedulePlaceTextView);
            addressTextView = view.FindViewById<TextView>(Resource.Id.blackoutScheduleAddressTextView);
            datesTextView = view.FindViewById<TextView>(Resource.Id.blackoutScheduleDatesTextView);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new BlackoutScheduleMapPresenter(this);
            loadingDialog = new LoadingDialog(Activity);
            appSettingsDialog = new AppSettingsDialog(this, Resources.GetString(Resource.String.permiso_localizacion), Activity);
            locationManager = (LocationManager)Activity.GetSystemService(Context.LocationService);
            titleTextView.Text = Resources.GetString(Resource.String.fragment_emergency_blackout_schedule);
            backLinearLayout.Visibility = ViewStates.Visible;
            // The host must forward the MapView's lifecycle to it; a new empty Bundle is passed
            // when there is no saved state.
            googleMapView.OnCreate(savedInstanceState ?? new Bundle());

            backLinearLayout.Click += (a, b) => presenter.OnBackClicked();
            enableGPSButton.Click += (a, b) => presenter.OnEnableGPSClicked();
            notConnectionRetryButton.Click += (a, b) => presenter.ValidateConnection();
            // TextChanged fires on every edit, including the empty text set by
            // ClearAutoCompleteTextView, so the presenter sees that change too.
            searchAutoCompleteTextView.TextChanged += (a, b) => presenter.AutoCompletedTextChange();
            searchAutoCompleteTextView.ItemClick += (a, b) => presenter.OnAutoCompletedOptionClicked();

            // The screen's flow starts with the presenter's permission check.
            presenter.ValidateLocalizationPermission();
        }

        public override void OnResume()
        {
            base.OnResume();
            googleMapView.OnResume();
            SendAnalyticsScreen(Activity, "Cortes programados");
        }

        public override void OnPause()
        {
            // The map is paused before the base fragment, the reverse of OnResume, where it
            // resumes after it.
            googleMapView.OnPause();
            base.OnPause();
        }

        public void OnMapReady(GoogleMap map)
        {
            // The map is stored before the presenter is told, so any view method the presenter
            // calls in response finds googleMap set.
            googleMap = map;
            googleMap.SetOnMarkerClickListener(this);
            presenter.OnMapReady();
        }

        public bool OnMarkerClick(Marker marker)
        {
            // Returning true consumes the tap, so Google Maps does not center on the marker or
            // open its info window. A marker without a tag passes null.
            presenter.OnMarkerClicked(marker.Tag?.ToString());
            return true;
        }

        public bool HasLocalizationAccess() => ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted;

        public bool HasGPSAccess() => locationManager.IsProviderEnabled(LocationManager.GpsProvider);

        public bool HasConnection() => CrossConnectivity.Current.IsConnected;

        public void ShowNotGPS() => ShowState(notGPSRelativeLayout);

        public void ShowNotConnection() => ShowState(notConnectionLinearLayout);

        public void ShowMapContent() => ShowState(mapContentRelativeLayout);

        /// <summary>
        /// Example: ShowNotGPS and then ShowMapContent makes the GPS panel gone and the map
        /// visible. Calling ShowMapContent again hides nothing, since that panel is already
        /// current. Panels never shown through here keep their layout visibility.
        /// </summary>
        private void ShowState(View newView)
        {
            newView.Visibility = ViewStates.Visible;
            if (currentView != null && currentView != newView)
            {
                currentView.Visibility = ViewStates.Gone;
            }
            currentView = newView;
        }

        public void EnableMyLocalization()
        {
            googleMap.MyLocationEnabled = true;
            googleMap.UiSettings.MyLocationButtonEnabled = true;
        }

        public void GetMyPosition()
        {
            // Only the last known GPS fix is used; when there is none, the camera stays where it
            // is.
            var location = locationManager.GetLastKnownLocation(LocationManager.GpsProvider);
            if (location != null)
            {
                googleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(location.Latitude, location.Longitude), ZOOM));
            }
        }

        public void SetUpMapAsync()
        {
            googleMapView.GetMapAsync(this);
        }

        public void ShowPermisionDeniedOfLocalization()
        {
            appSettingsDialog.ShowDialog();
        }

        public void RequestLocalizationPermision()
        {
            RequestPermissions(new[] { Android.Manifest.Permission.AccessFineLocation }, REQUEST_LOCATION);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode != REQUEST_LOCATION)
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                return;
            }
            // Only a single granted result counts. An empty array, which Android returns when the
            // request is interrupted, goes to the denied dialog.
            if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                presenter.ValidateConnection();
            else
                ShowPermisionDeniedOfLocalization();
        }

        /// <summary>
        /// Each outage becomes a marker whose tag keys it in the lookup used on tap.
        /// </summary>
        public void ShowBlackoutShedulePoints(List<BlackouSchedule> list)
        {
            // Map and lookup are cleared together, so tags from an earlier load cannot resolve to
            // old outages.
            googleMap.Clear();
            blackouts.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                var marker = googleMap.AddMarker(new MarkerOptions()
                    .SetPosition(new LatLng(item.latitude, item.longitude))
                    .SetTitle(item.place));
                marker.Tag = i.ToString();
                blackouts[i.ToString()] = item;
            }
            // The header is formatted with the outage count, for example 3 for a three-item list.
            headerTextView.Text = Resources.GetString(Resource.String.app4_blackout_schedule_header_text, list.Count);
        }

        /// <summary>
        /// Only hides the info panel; no marker is changed.
        /// </summary>
        public void ResetPhotoOldMarker()
        {
            HideBottomView();
        }

        public BlackouSchedule GetBlackoutScheduleByTag(string tag)
        {
            // A null or unknown tag gives null, for example tag "5" after a reload with three
            // outages.
            return tag != null && blackouts.TryGetValue(tag, out var blackout) ? blackout : null;
        }

        /// <summary>
        /// Returns the text typed in the search box, not the suggestion list.
        /// </summary>
        public string GetAutoCompletedOptions() => searchAutoCompleteTextView.Text;

        public void ClearAutoCompleteTextView()
        {
            searchAutoCompleteTextView.Text = string.Empty;
        }

        public string GetApiKey() => Resources.GetString(Resource.String.api_geo_code_key);

        public void ShowAutoCompletedOptions(string[] predictiveText)
        {
            // Each call replaces the previous suggestions with a new adapter.
            searchAutoCompleteTextView.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, predictiveText);
        }

        public void ShowSelectedPosition(ApiGeoCode apiGeoCode)
        {
            // Only the first geocoding result is used, so the response must hold at least one.
            var location = apiGeoCode.results[0].geometry.location;
            googleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(location.lat, location.lng), ZOOM));
        }

        public void ShowBlackoutSheduleBottomView(BlackouSchedule blackouSchedule)
        {
            addressTextView.Text = blackouSchedule.address;
            // The start and end dates are formatted into one resource string.
            datesTextView.Text = Resources.GetString(Resource.String.app4_blackout_schedule_dates_text, blackouSchedule.startDate, blackouSchedule.endDate);
        }

        public void ShowBlackoutScheduleHeader(BlackouSchedule blackouSchedule)
        {
            // Shown as the place, then a comma and the city.
            placeTextView.Text = string.Concat(blackouSchedule.place, ", ", blackouSchedule.city);
        }

        public void HideBottomView()
        {
            bottomInfoLayout.Visibility = ViewStates.Gone;
        }

        public void ShowBottomView()
        {
            bottomInfoLayout.Visibility = ViewStates.Visible;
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
        /// Replaces the count header; the markers already on the map are not touched.
        /// </summary>
        public void ShowHeaderEmpty()
        {
            headerTextView.Text = Resources.GetString(Resource.String.app4_blackout_schedule_empty_text);
        }

        /// <summary>
        /// Lets the presenter's own flow reach LoadBlackoutSchedule through the view.
        /// </summary>
        public void CallBlackOutSchedule()
        {
            presenter.LoadBlackoutSchedule();
        }

        public void NavigateToAppSettings()
        {
            // Opens this app's details page in system settings and finishes the host activity, so
            // returning does not resume the map.
            var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName));
            StartActivity(intent);
            Activity.Finish();
        }

        public void NavigateToGPSSettings()
        {
            // The activity stays open here, so coming back from the location settings resumes this
            // screen.
            StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
        }

        /// <summary>
        /// Agreeing in the settings dialog goes to the presenter; cancelling closes the host
        /// activity.
        /// </summary>
        public void OnAppSettingsAgreeClicked()
        {
            presenter.OnResultDeniedPermission();
        }

        public void OnAppSettingsCancelClicked()
        {
            Activity.Finish();
        }

        public void DoBack()
        {
            Activity.Finish();
        }

        public override void OnDestroy()
        {
            // The presenter is released before the base teardown.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
