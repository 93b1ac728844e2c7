/*
 * Lets the user pick the address of a public emergency by moving a map camera, then passes that
 * address to the report screen. The fragment is the passive view for EmergencyMapPresenter. View
 * events go to the presenter, and the presenter calls back through IEmergencyMapFView to check
 * permission, connection and GPS, to switch the visible panel, and to fill the header and confirm
 * button. A location fix or a search result moves the camera, each camera stop triggers a reverse
 * address lookup, and the stored result goes on to the report view. The MapView must receive the
 * lifecycle calls forwarded here, and the map is usable only after OnMapReady.
 */
using System;
using System.Text;
using AndroidX.Core.Content;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Airbnb.Lottie;
using Common.functions;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Report;
using QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.SearchAddress;
using QuavaTia.Droid.Modules.Utils;
using static QuavaTia.Droid.Modules.Utils.AppSettingsDialog;
using Plugin.Connectivity;
using Data.models.Response.Address;
using AndroidX.Core.App;
using Android;
using Android.Content.PM;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.PublicEmergency.Map
{
    /// <summary>
    /// The fragment implements the map-ready, camera-idle and location callbacks itself, so this
    /// same instance is the listener passed to the map and to LocationManager. That shared identity
    /// is what lets RemoveUpdates(this) stop the updates later.
    /// </summary>
    public class EmergencyMapFragment : BaseFragment, IEmergencyMapFView, IAppSettingsView, SearchAddressView.ISearchAddressResultView, IOnMapReadyCallback, GoogleMap.IOnCameraIdleListener, ILocationListener
    {
        //Constantes:
        public const string TAG = "EmergencyMapFragment";
        /// <summary>
        /// Zoom level used for every camera jump. It matches the presenter's threshold, so the idle
        /// that follows an uninterrupted jump passes the zoom check and starts an address lookup.
        /// </summary>
        public const int MIN_ZOOM = 18;
        /// <summary>
        /// Passed to RequestLocationUpdates as both the minimum time and the minimum distance
        /// between updates.
        /// </summary>
        static long TIME_UPDATES_GPS  = 3000;
        /// <summary>
        /// OnRequestPermissionsResult handles results with this code itself and sends any other
        /// code to the base class.
        /// </summary>
        private const int REQUEST_LOCATION = 100;

        /// <summary>
        /// Set to true in OnResume and never cleared in this class, so it reports whether the
        /// fragment has resumed at least once.
        /// </summary>
        bool isResumed;
        EmergencyMapPresenter presenter;
        SearchAddressView searchAddressView;
        /// <summary>
        /// Holds the last address from a successful reverse lookup. ShowHeaderAddres and
        /// NavigateToReportView both read it, so it must be set before either runs.
        /// </summary>
        Resultado resultAddress;
        LocationManager locationManager;

        /// <summary>
        /// Stays null until OnMapReady. EnableMyLocalization, OnCameraIdle, OnLocationChanged and
        /// UpdateCameraBySearchAddress all dereference it.
        /// </summary>
        GoogleMap googleMap;
        MapView googleMapView;

        AppSettingsDialog appSettingsDialog;

        LottieAnimationView loadingLottieAnimationView;
        FrameLayout emergencyMapContentFrameLayout;
        LinearLayout emergencySearchAddressLinearLayout;
        RelativeLayout notGPSRelativeLayout;
        RelativeLayout mapContentRelativeLayout;
        LinearLayout notConnectionLinearLayout;
        RelativeLayout findAddressRelativeLayout;
        /// <summary>
        /// Holds whichever of the no-GPS, no-connection or map panels is shown now, so
        /// HideCurrentView can hide it when another panel takes over.
        /// </summary>
        View currentView;

        //Toolbar
        LinearLayout backLinearLayout;
        TextView titleTextView;
        LinearLayout headerLinearLayout;

        //Body
        Button confirmEmergencyButton;
        TextView addresTextView;
        Button enableGPSButton;
        Button notConnectionRetryButton;

        public static EmergencyMapFragment NewInstance()
        {
            return new EmergencyMapFragment();
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.emergency_map_fragment;
        }

        /// <summary>
        /// Every setup step reads fields assigned in FindViews. The location manager and the map
        /// view must exist before ValidateLocalizationPermission starts the permission, connection
        /// and GPS chain, because that chain ends in GetMapAsync and location requests.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            //Init Presenter
            presenter = new EmergencyMapPresenter(this);
            SetUpToolbar();
            SetFieldEvents();
            SetUpLocalizationManager();
            SetUpDialogs();
            SetUpMapView(savedInstanceState);
            SetUpSearchAddress();
            presenter.ValidateLocalizationPermission();
        }

        void SetUpToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.emergency_map_toolbar_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        void SetUpLocalizationManager()
        {
            locationManager = (LocationManager)Activity.GetSystemService(Android.Content.Context.LocationService);
        }

        void SetUpSearchAddress()
        {
            searchAddressView = new SearchAddressView(Activity, emergencyMapContentFrameLayout, this);
        }

        /// <summary>
        /// The MapView needs OnCreate before its other lifecycle calls. A new empty Bundle is used
        /// when there is no saved state.
        /// </summary>
        void SetUpMapView(Bundle savedInstanceState)
        {
            Bundle mapBundle = new Bundle();
            if (savedInstanceState != null)
            {
                mapBundle = savedInstanceState;
            }
            googleMapView.OnCreate(mapBundle);
        }

        void SetUpDialogs()
        {
            string text = Resources.GetString(Resource.String.android_settings_permission_location);
            appSettingsDialog = new AppSettingsDialog(this, text, Activity);
        }

        /// <summary>
        /// Each handler only forwards to the presenter. The retry button re-enters the chain at
        /// ValidateConnection, since the no-connection panel is shown only after the permission
        /// check has passed.
        /// </summary>
        void SetFieldEvents()
        {
            backLinearLayout.Click += (a, b) =>
            {
                presenter.OnBackClicked();
            };

            enableGPSButton.Click += (a, b) =>
            {
                presenter.OnEnableGPSClicked();
            };

            notConnectionRetryButton.Click += (a, b) =>
            {
                presenter.ValidateConnection();
            };

            confirmEmergencyButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Emergencia", "Tap", "Confirmar dirección");
                presenter.OnConfirmEmergencyClicked();
            };
            findAddressRelativeLayout.Click += (a, b) =>
            {
                presenter.OnFindAddressClicked();
            };
        }
        void CallAddressByPosition(LatLng position, int zoom)
        {
            presenter.CallAddressByPosition(position, zoom);
        }

        public override void FindViews(View view)
        {
            googleMapView = view.FindViewById<MapView>(Resource.Id.emergencyMapMapView);
            titleTextView = view.FindViewById<TextView>(Resource.Id.toolbarTitleTextView);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            mapContentRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.emergencyMapContentRelativeLayout);
            notGPSRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.notGPSRelativeLayout);
            notConnectionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notConnectionLinearLayout);
            confirmEmergencyButton = view.FindViewById<Button>(Resource.Id.emergencyMapConfirmAddressButton);
            enableGPSButton = view.FindViewById<Button>(Resource.Id.enableGPSButton);
            notConnectionRetryButton = view.FindViewById<Button>(Resource.Id.notConnectionRetryButton);
            findAddressRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.findAddreassRelativeLayout);
            headerLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emergencyMapHeaderLinearLayout);
            addresTextView = view.FindViewById<TextView>(Resource.Id.emergencyMapHeaderAddressTextView);
            emergencyMapContentFrameLayout = view.FindViewById<FrameLayout>(Resource.Id.emergencyMapContentFrameLayout);
            emergencySearchAddressLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.emergencySearchAddressLinearLayout);
            loadingLottieAnimationView = view.FindViewById<LottieAnimationView>(Resource.Id.loadingLottieAnimationView);
        }

        /// <summary>
        /// Callers make the new panel visible first, then call this, then store it as current. On
        /// the first call currentView is null, so nothing is hidden, and passing the panel that is
        /// already current leaves it visible.
        /// </summary>
        void HideCurrentView(View newView)
        {
            if (currentView != null && newView != currentView)
            {
                currentView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Uses the cached fix to move the camera at once instead of waiting for a fresh update. A
        /// null fix, or one where either coordinate is exactly 0, is ignored, so the update request
        /// made in GetMyPosition has to deliver the position.
        /// </summary>
        void GetPositionByProvider(string provider)
        {
            Location location = locationManager.GetLastKnownLocation(provider);
            if (location != null && location.Latitude != 0 && location.Longitude != 0)
            {
                OnLocationChanged(location);
            }
        }

        public bool HasLocalizationAccess()
        {
            if(ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tells only whether the GPS provider is switched on in system settings. It says nothing
        /// about the app's permission.
        /// </summary>
        public bool HasGPSAccess()
        {
            return locationManager.IsProviderEnabled(LocationManager.GpsProvider);
        }

        public bool HasConnection()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        public bool GetIsFragmentResumed()
        {
            return isResumed;
        }

        public void ShowNotGPS()
        {
            notGPSRelativeLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notGPSRelativeLayout);
            currentView = notGPSRelativeLayout;
        }

        public void ShowNotConnection()
        {
            notConnectionLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notConnectionLinearLayout);
            currentView = notConnectionLinearLayout;
        }

        public void ShowMapContent()
        {
            mapContentRelativeLayout. Visibility = ViewStates.Visible;
            HideCurrentView(mapContentRelativeLayout);
            currentView = mapContentRelativeLayout;
        }

        /// <summary>
        /// Needs googleMap, so it only works after OnMapReady, which is where the presenter calls
        /// it. The location permission was already granted earlier in the chain.
        /// </summary>
        public void EnableMyLocalization()
        {
            googleMap.MyLocationEnabled = true;
            googleMap.UiSettings.MyLocationButtonEnabled = true;
        }

        /// <summary>
        /// Uses the network provider when it is enabled and the GPS provider otherwise. Either way
        /// it registers for updates and then tries the last known fix, and whichever reaches
        /// OnLocationChanged first moves the camera and unregisters.
        /// </summary>
        public void GetMyPosition()
        {
            bool hasGPSProvider = locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            if (hasGPSProvider)
            {
                locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, TIME_UPDATES_GPS, TIME_UPDATES_GPS, this);
                GetPositionByProvider(LocationManager.NetworkProvider);
            }
            else
            {
                locationManager.RequestLocationUpdates(LocationManager.GpsProvider, TIME_UPDATES_GPS, TIME_UPDATES_GPS, this);
                GetPositionByProvider(LocationManager.GpsProvider);
            }
        }

        public void SetUpMapAsync()
        {
            googleMapView.GetMapAsync(this);
        }

        /// <summary>
        /// The search starts and the slide-up animation begins at once. After 500 ms the panel
        /// becomes visible and the map content is hidden, so the swap waits for the animation.
        /// </summary>
        public void ShowSearchAddressView()
        {

            var handler = new Handler();
            Action updateHeaderValues = () => {
                emergencySearchAddressLinearLayout.Visibility = ViewStates.Visible;
                mapContentRelativeLayout.Visibility = ViewStates.Gone;
            };

            searchAddressView.StartSearchAddress();

            Android.Views.Animations.Animation animation = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.anim_bottom_up);
            emergencySearchAddressLinearLayout.StartAnimation(animation);
            handler.PostDelayed(updateHeaderValues, 500);
        }

        /// <summary>
        /// The map content comes back at once so it sits under the sliding panel. The panel is set
        /// to Gone only after 500 ms, which lets the slide-down animation finish.
        /// </summary>
        public void HideSearchAddressView()
        {
            
            var handler = new Handler();
            Action updateHeaderValues = () => {
                emergencySearchAddressLinearLayout.Visibility = ViewStates.Gone;
            };

            mapContentRelativeLayout.Visibility = ViewStates.Visible;

            Android.Views.Animations.Animation animation = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.anim_top_bottom);
            emergencySearchAddressLinearLayout.StartAnimation(animation);
            handler.PostDelayed(updateHeaderValues, 500);
        }

        /// <summary>
        /// Locacion is split on commas, with index 1 read as latitude and index 0 as longitude, so
        /// "-70.6,-33.4" moves to latitude -33.4, longitude -70.6. The invariant culture makes the
        /// dot parse as the decimal separator under any device locale. The camera move then ends in
        /// OnCameraIdle, which starts a new lookup.
        /// </summary>
        public void OnSearchAddreassResultClicked(ResultadoString addressResult)
        {
            HideSearchAddressView();
            string latitude = presenter.getLocationXY(addressResult.Locacion, 1);
            string longitude = presenter.getLocationXY(addressResult.Locacion, 0);
            UpdateCameraBySearchAddress(double.Parse(latitude, System.Globalization.CultureInfo.InvariantCulture), double.Parse(longitude, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns early when nothing has focus, because there is then no window token to hide the
        /// keyboard from.
        /// </summary>
        public void HideKeyboard()
        {
            View view = Activity.CurrentFocus;
            if(view == null)
            {
                return;
            }
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        public void OnSearchAddreassCloseClicked()
        {
            HideSearchAddressView();
        }

        public void ShowPermisionDeniedOfLocalization()
        {
            appSettingsDialog.ShowDialog();
        }

        public void RequestLocalizationPermision()
        {
            // The answer arrives in OnRequestPermissionsResult under REQUEST_LOCATION.
            RequestPermissions(new string[] {Manifest.Permission.AccessFineLocation}, REQUEST_LOCATION);
        }

        public void ShowLoading()
        {
            loadingLottieAnimationView.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingLottieAnimationView.Visibility = ViewStates.Gone;
        }

        public void ShowHeaderAddres()
        {
            // Builds "Calle NumeroMunicipal, Comuna" before the case change, for example "Main 12,
            // Center". It throws if SetResultAddress has not stored an address yet.
            string addres = Functions.camelUpperCase(resultAddress.Direccion_XY.Calle + " " + resultAddress.Direccion_XY.NumeroMunicipal + ", " + resultAddress.Direccion_XY.Comuna);
            addresTextView.Text = addres;
            addresTextView.SetTextColor(Resources.GetColor(Resource.Color.primary_color));
        }

        public void ShowHeaderEmpty()
        {
            addresTextView.Text = Resources.GetString(Resource.String.emergency_map_empty_addres);
            addresTextView.SetTextColor(Resources.GetColor(Resource.Color.grey_text));
        }

        public void SetResultAddress(Resultado address)
        {
            resultAddress = address;
        }

        /// <summary>
        /// The presenter calls this only right after SetResultAddress, so when the button is
        /// enabled a stored address is there for NavigateToReportView.
        /// </summary>
        public void EnableConfirButton()
        {
            confirmEmergencyButton.Background = ContextCompat.GetDrawable(Activity, Resource.Drawable.bckg_button_primary);
            confirmEmergencyButton.SetTextColor(Resources.GetColor(Resource.Color.onPrimary));
            confirmEmergencyButton.Enabled = true;
        }

        public void DisableConfirmButton()
        {
            confirmEmergencyButton.Enabled = false;
            confirmEmergencyButton.SetTextColor(Resources.GetColor(Resource.Color.grey_text));
            confirmEmergencyButton.Background = ContextCompat.GetDrawable(Activity, Resource.Drawable.bckg_button_disabled);
        }

        public void NavigateToAppSettings()
        {
            // Opens this app's details page in system settings and finishes the activity, so this
            // screen does not stay behind the settings page.
            Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName));
            Activity.StartActivity(intent);
            Activity.Finish();
        }

        public void NavigateToGPSSettings()
        {
            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            Activity.StartActivity(intent);
        }

        /// <summary>
        /// Turns the stored lookup result into the case-creation address model and hands it to the
        /// host activity, which must be a PublicEmergencyActivity.
        /// </summary>
        public void NavigateToReportView()
        {
            (Activity as PublicEmergencyActivity).ShowReportView(presenter.addressByXYToAddressXY(resultAddress));
        }

        public void DoBack()
        {
            Activity.OnBackPressed();
        }

        // IOnMapReadyCallback
        public void OnMapReady(GoogleMap googleMap)
        {
            // The map is stored and camera-idle registered before the presenter is told. The
            // presenter's OnMapReady moves the camera through GetMyPosition, and each resulting
            // idle has to reach the lookup.
            this.googleMap = googleMap;
            googleMap.SetOnCameraIdleListener(this);
            presenter.OnMapReady();
        }

        // OnCameraIdle
        public void OnCameraIdle()
        {
            LatLng position = googleMap.CameraPosition.Target;
            // Zoom is truncated to an int, so 17.9 becomes 17 and the presenter skips the lookup.
            // Only zoom 18 or closer resolves an address.
            int zoom = (int)googleMap.CameraPosition.Zoom;
            CallAddressByPosition(position, zoom);
        }

        //ILocationListener
        public void OnLocationChanged(Location location)
        {
            // Moves the camera to the fix at MIN_ZOOM, then unregisters after this first fix. The
            // map follows the user once, and later panning by the user is not overridden.
            LatLng latlng = new LatLng(location.Latitude, location.Longitude);
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(latlng, MIN_ZOOM);

            googleMap.AnimateCamera(cameraUpdate);
            locationManager.RemoveUpdates(this);
        }

        void UpdateCameraBySearchAddress(double latitude, double longitude)
        {
            // Unlike OnLocationChanged, this leaves location updates alone. The animation's idle
            // triggers the lookup for the searched point.
            LatLng latlng = new LatLng(latitude, longitude);
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(latlng, MIN_ZOOM);
            googleMap.AnimateCamera(cameraUpdate);
        }

        public void OnProviderDisabled(string provider)
        {
            //Empty method
        }

        public void OnProviderEnabled(string provider)
        {
            //Empty method
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
            //Empty method
        }

        //IAppSettingsView
        public void OnAppSettingsAgreeClicked()
        {
            presenter.OnAppSettingsAgreeClicked();
        }

        public void OnAppSettingsCancelClicked()
        {
            Activity.Finish();
        }

        /// <summary>
        /// A single granted result continues the chain at ValidateConnection. On denial, a true
        /// ShouldShowRequestPermissionRationale means the user can still be asked again, so the
        /// screen just goes back; false, as after a "don't ask again" denial, shows the settings
        /// dialog instead. An empty result array does nothing.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum]Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == REQUEST_LOCATION)
            {
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    presenter.ValidateConnection();
                }
                else if (grantResults.Length > 0 && grantResults[0] == Permission.Denied)
                {
                    if (ShouldShowRequestPermissionRationale(permissions[0]))
                    {
                        presenter.OnBackClicked();
                    }
                    else
                    {
                        presenter.OnResultDeniedPermission();
                    }
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Each lifecycle callback here forwards to the MapView, which the Google Maps SDK
        /// requires. isResumed is set after the map has resumed.
        /// </summary>
        public override void OnResume()
        {
            googleMapView.OnResume();
            isResumed = true;
            base.OnResume();
        }

        public override void OnPause()
        {
            googleMapView.OnPause();
            base.OnPause();
        }

        public override void OnStop()
        {
            googleMapView.OnStop();
            base.OnStop();
        }

        public override void OnLowMemory()
        {
            googleMapView.OnLowMemory();
            base.OnLowMemory();
        }

        public override void OnDestroy()
        {
            // The presenter clears its view first, so a lookup still waiting for its response ends
            // in calls that do nothing. Updates are removed because this fragment is the
            // registered location listener.
            presenter.OnDestroy();
            locationManager.RemoveUpdates(this);
            googleMapView.OnDestroy();
            searchAddressView.OnDestroy();
            base.OnDestroy();
        }

    }
}
