/*
 * Shows a map of branches and payment points and acts as the passive view that the presenter
 * drives. OnViewCreated creates the presenter, dialogs, toolbar, MapView, event handlers and
 * location manager, then asks the presenter to validate the location permission. That permission
 * and GPS path comes back to the view through methods such as RequestPermision, ShowNotGPS,
 * SetUpMapAsync and StartGPS. The branch list fills two filter spinners, and each marker stores
 * its address and detail in its Tag, which a marker click unpacks into an info card. The state
 * panels are switched through one shared currentView field, so only the last one shown stays
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Data.models.Response.Payment.Retrieve;
using QuavaTia.Droid.Modules.Utils;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Api;
using FR.Ganfra.Materialspinner;
using Refractored.Controls;
using ArrayAdapter = Android.Widget.ArrayAdapter;
using Button = Android.Widget.Button;
using Color = Android.Graphics.Color;
using Math = System.Math;
using View = Android.Views.View;
using Uri = Android.Net.Uri;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;
using Android.Graphics;
using String = System.String;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Map
{
    /// <summary>
    /// The fragment is its own map-ready callback, location listener, marker click listener and
    /// settings dialog callback, so it passes `this` to GetMapAsync, RequestLocationUpdates,
    /// SetOnMarkerClickListener and the AppSettingsDialog constructor.
    /// </summary>
    public class BranchesPaymentMapFragment : BaseFragment, IBranchesPaymentMapView, IOnMapReadyCallback,
        AppSettingsDialog.IAppSettingsView, ILocationListener, GoogleMap.IOnMarkerClickListener
    {
        public const string TAG = "BranchesPaymentMapFragment";
        /// <summary>
        /// These two strings are parsed to ints and used as view ids in MoveMyLocalizationButton to
        /// find the map's location button inside the MapView's own view tree.
        /// </summary>
        private const string GPS_BUTTON_CODE_ONE = "1";
        private const string GPS_BUTTON_CODE_TWO = "2";
        /// <summary>
        /// OnLocationChanged uses this zoom level to center on the device position. It is closer
        /// than the level 15 used for addresses found by search.
        /// </summary>
        public const int MIN_ZOOM = 18;

        BranchesPaymentMapPresenter presenter;

        private MapView googleMapView;
        private GoogleMap googleMap;

        /// <summary>
        /// The list stays null until GetBranchesAndPaymentSuccess runs, and the spinner adapters
        /// are built from it.
        /// </summary>
        private List<GetPaymentPointsListaPuntosPago> branchesList;
        const int REQUEST_LOCATION = 100;
        /// <summary>
        /// RequestLocationUpdates takes this value twice: as the minimum time in milliseconds and
        /// as the minimum distance in meters.
        /// </summary>
        private static long TIME_UPDATES_GPS = 3000; //1000 = 1 second
        private LocationManager locationManager;
        private Button enableGPSButton;
        private LoadingDialog loadingDialog;

        //TEXT VIEW
        private TextView titleTextView;
        private TextView markerTitleTextView;
        private TextView markerAddressTextView;
        private TextView markerDetailTextView;
        private Button googleMapLauncherButton;

        private Button notConnectionRetryButton;
        private Button retryButton;
        //LINEAR LAYOUT

        private LinearLayout infoMarkerLinearLayout;
        private LinearLayout notConnectionLinearLayout;
        private LinearLayout retryErrorLinearLayout;
        private LinearLayout headerLinearLayout;
        private LinearLayout backLinearLayout;
        //RELATIVE LAYOUT
        private RelativeLayout mapContentRelativeLayout;
        private RelativeLayout notGPSRelativeLayout;
        private RelativeLayout addressContainerRelativeLayout;

        AppSettingsDialog appSettingsDialog;

        /// <summary>
        /// Holds the state panel that is visible now (map, no GPS, no connection or system error),
        /// so HideCurrentView knows which panel to hide when another one is shown.
        /// </summary>
        private View currentView;

        private ImageView closeMarkerImageView;
        private MaterialSpinner cityMaterialSpinner;
        private MaterialSpinner categoryMaterialSpinner;

        private AutoCompleteTextView searchAutoCompleteTextView;

        /// <summary>
        /// These hold the last clicked marker's coordinates as invariant-culture text, set in
        /// OnMarkerClick and read by ShowMapLauncher.
        /// </summary>
        string latitud;
        string longitud;

        public override int ProvideLayoutId() => Resource.Layout.DetailPaymentCenterLayout;

        /// <summary>
        /// The view fields must already be set by FindViews, because every setup step below uses
        /// them. The presenter is built first, because the event handlers and callbacks call it.
        /// The location manager is set up before the permission check, because HasGPSAccess and
        /// UpdatePosition dereference it.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new BranchesPaymentMapPresenter(this);

            SetUpDialogs();
            SetUpToolbar();
            LoadMap(savedInstanceState);
            SetFieldsEvents();
            SetUpLocalizationManager();

            presenter.ValidateLocalizationPermision();
        }

        /// <summary>
        /// On first creation the MapView gets an empty bundle. After recreation it gets the
        /// fragment's saved state, which OnSaveInstanceState filled with the map's own state.
        /// </summary>
        private void LoadMap(Bundle savedInstanceState)
        {
            Bundle mapViewSavedInstanceState = new Bundle();

            if (savedInstanceState != null)
            {
                mapViewSavedInstanceState = savedInstanceState;
            }

            googleMapView.OnCreate(mapViewSavedInstanceState);
        }

        /// <summary>
        /// The lifecycle overrides that follow forward each event to the MapView, which needs these
        /// calls to manage its map rendering.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            googleMapView.OnSaveInstanceState(outState);
            base.OnSaveInstanceState(outState);
        }

        public override void OnStop()
        {
            googleMapView.OnStop();
            base.OnStop();
        }

        public override void OnPause()
        {
            googleMapView.OnPause();
            base.OnPause();
        }

        public override void OnResume()
        {
            googleMapView.OnResume();
            base.OnResume();
        }

        public override void OnDestroy()
        {
            // Location updates are removed before the map is torn down, so no OnLocationChanged
            // reaches a destroyed map. The null check covers a fragment whose view setup never
            // ran.
            locationManager?.RemoveUpdates(this);
            googleMapView.OnDestroy();
            base.OnDestroy();
        }

        public override void OnLowMemory()
        {
            googleMapView.OnLowMemory();
            base.OnLowMemory();
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        private void SetUpToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.mas_payment_center_main_card_title);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void OnMapReady(GoogleMap map)
        {
            // The map is stored before the presenter is told it is ready, so any view method it
            // triggers that uses googleMap finds the map set.
            googleMap = map;
            presenter.OnMapReady();
            googleMap.SetOnMarkerClickListener(this);
        }

        public void GetBranchesAndPaymentSuccess(List<GetPaymentPointsListaPuntosPago> list)
        {
            // The list is stored first, because both spinner builders read branchesList.
            branchesList = list;
            SetCitySpinnerAdapter();
            SetCategorySpinnerAdapter();
        }

        private void MoveMyLocalizationButton()
        {
            // This finds the view with id 1, moves to its parent, and looks up id 2 there. It
            // depends on the map's internal layout holding those ids, and a missing view makes the
            // cast or the Parent access fail.
            var locationButton = ((View)googleMapView.FindViewById(int.Parse(GPS_BUTTON_CODE_ONE)).Parent)
                .FindViewById(int.Parse(GPS_BUTTON_CODE_TWO));
            var rlp = (RelativeLayout.LayoutParams)locationButton.LayoutParameters;
            // position on bottom
            rlp.AddRule(LayoutRules.AlignParentTop, 0);
            rlp.AddRule(LayoutRules.AlignParentBottom);
            rlp.SetMargins(0, 0, 0, 40);
        }

        public bool HasLocalizationAccess()
        {
            // Only fine location is checked, and it matches the single permission that
            // RequestPermision asks for.
            if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                return true;
            }

            return false;
        }

        public bool HasGPSAccess()
        {
            // This reports whether the GPS provider is switched on in the device settings, which
            // is a separate matter from the app permission.
            return locationManager.IsProviderEnabled(LocationManager.GpsProvider);
        }

        public void RequestPermision()
        {
            RequestPermissions(new[]
            {
                Android.Manifest.Permission.AccessFineLocation
            }, REQUEST_LOCATION);
        }

        /// <summary>
        /// Only REQUEST_LOCATION is handled here, and other codes go to the base class. An empty
        /// grantResults array, as when the request is cancelled, matches neither branch, so nothing
        /// happens.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == REQUEST_LOCATION)
            {
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    presenter.ValidateGpsPermision();
                }
                else if (grantResults.Length > 0 && grantResults[0] == Permission.Denied)
                {
                    // A true result after a denial means the user can still be asked again, so the
                    // screen goes back. A false result after a denial means the user blocked
                    // further prompts, so the presenter's denied path runs instead, which can show
                    // the settings dialog.
                    if (ShouldShowRequestPermissionRationale(permissions[0]))
                    {
                        presenter.OnBackClicked();
                    }
                    else
                    {
                        presenter.OnPermisionDenied();
                    }
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        public void ShowPermisionDenied()
        {
            appSettingsDialog.ShowDialog();
        }

        public void SetUpMapAsync()
        {
            googleMapView.GetMapAsync(this);
        }

        public void ShowMapContent()
        {
            // The new panel is made visible before the old one is hidden, and then it is recorded
            // as current.
            mapContentRelativeLayout.Visibility = ViewStates.Visible;
            HideCurrentView(mapContentRelativeLayout);
            currentView = mapContentRelativeLayout;
        }

        public void StartGPS()
        {
            // Turning on the my-location layer needs the location permission to be granted, so
            // this should only follow a successful permission check.
            googleMap.MyLocationEnabled = true;
            googleMap.UiSettings.MyLocationButtonEnabled = true;
            MoveMyLocalizationButton();
            UpdatePosition();
        }

        public void ShowNotGPS()
        {
            notGPSRelativeLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notGPSRelativeLayout);
            currentView = notGPSRelativeLayout;
        }

        /// <summary>
        /// A panel is hidden only when it differs from the one being shown. Showing the same panel
        /// twice therefore leaves it visible.
        /// </summary>
        private void HideCurrentView(View newView)
        {
            if (currentView != null && newView != currentView)
            {
                currentView.Visibility = ViewStates.Gone;
            }
        }

        public void UpdatePosition()
        {
            // The network provider is preferred when it is enabled, and GPS is used otherwise.
            // Updates are registered, and the last known fix is tried at once so the camera can
            // move without waiting.
            var networkEnable = locationManager.IsProviderEnabled(LocationManager.NetworkProvider);

            if (networkEnable)
            {
                locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, TIME_UPDATES_GPS, TIME_UPDATES_GPS, this);
                GetPosition(LocationManager.NetworkProvider);
            }
            else
            {
                locationManager.RequestLocationUpdates(LocationManager.GpsProvider, TIME_UPDATES_GPS, TIME_UPDATES_GPS, this);
                GetPosition(LocationManager.GpsProvider);
            }
        }

        private void GetPosition(string provider)
        {
            var location = locationManager.GetLastKnownLocation(provider);

            // A null fix is skipped, and so is a fix with latitude or longitude equal to zero. For
            // example, (0, -74.1) is ignored even though only one coordinate is zero.
            if (location != null && location.Latitude != 0 && location.Longitude != 0)
            {
                OnLocationChanged(location);
            }
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (a, b) =>
            {
                presenter.OnBackClicked();
            };

            enableGPSButton.Click += (a, b) =>
            {
                presenter.OnGPSButtonClicked();
            };

            // Both spinners trigger the same presenter call, so changing either filter re-applies
            // both selections.
            cityMaterialSpinner.ItemSelected += (a, b) =>
            {
                presenter.SetPaymentPointsAndBranches();
            };

            categoryMaterialSpinner.ItemSelected += (a, b) =>
            {
                presenter.SetPaymentPointsAndBranches();
            };

            closeMarkerImageView.Click += (a, b) =>
            {
                presenter.OnClickedMarkerClose();
            };

            googleMapLauncherButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Puntos_de_atención_y_pago", "Tap", "Ir");
                presenter.OnCliCkedMapLauncherButton();
            };

            // Both retry buttons re-run the GPS check rather than calling a separate reload.
            notConnectionRetryButton.Click += (a, b) =>
            {
                presenter.ValidateGpsPermision();
            };

            retryButton.Click += (a, b) =>
            {
                presenter.ValidateGpsPermision();
            };

            searchAutoCompleteTextView.ItemClick += (a, b) =>
            {
                presenter.OnclickedAutoCompletedOptionsClick();
            };

            searchAutoCompleteTextView.TextChanged += (a, b) =>
            {
                presenter.AutoCompletedTextChange();
            };
        }

        private void ShowMarkerCard()
        {
            SendAnalyticsEvent("Puntos_de_atención_y_pago", "Tap", "Seleccionar detalle");
            infoMarkerLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetUpDialogs()
        {
            // The settings dialog gets this fragment as its callback target, which receives
            // OnAppSettingsAgreeClicked and OnAppSettingsCancelClicked.
            loadingDialog = new LoadingDialog(Activity);
            var message = Resources.GetString(Resource.String.permiso_localizacion);
            appSettingsDialog = new AppSettingsDialog(this, message, Activity);
        }

        public void OnAppSettingsAgreeClicked()
        {
            presenter.OnAppSettingsAgreeClicked();
        }

        public void OnAppSettingsCancelClicked()
        {
            // Cancelling the permission dialog closes the whole activity, not just this fragment.
            Activity.Finish();
        }

        public void NavigateToPermisionSettings()
        {
            // This opens the system page for this app's details, where the permission can be
            // granted by hand. The activity is then finished.
            Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                    Uri.Parse("package:" + global::Android.App.Application.Context.PackageName));
            StartActivity(intent);
            Activity.Finish();
        }

        public void DoBack()
        {
            Activity.OnBackPressed();
        }

        public void ClearAutoCompleteTextView()
        {
            // Setting Text programmatically also raises TextChanged, so this runs
            // presenter.AutoCompletedTextChange as well.
            searchAutoCompleteTextView.Text = string.Empty;
            searchAutoCompleteTextView.Hint = Resources.GetString(Resource.String.texto_busqueda_pc);
            searchAutoCompleteTextView.ClearFocus();
            searchAutoCompleteTextView.SetCursorVisible(false);
        }

        private void SetUpLocalizationManager()
        {
            locationManager = (LocationManager)Activity.GetSystemService(Context.LocationService);
        }

        public void NavigateToGPSSettings()
        {
            Intent gpsOptionsIntent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            StartActivity(gpsOptionsIntent);
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        private void SetCitySpinnerAdapter()
        {
            headerLinearLayout.Visibility = ViewStates.Visible;
            // GroupBy keeps groups in order of first appearance, so the cities come out distinct
            // in the list's order. For example, [Lima, Cusco, Lima] becomes [prompt, Lima, Cusco],
            // with the prompt inserted at index 0.
            List<string> linesstring = branchesList.GroupBy(x => x.Ciudad).Select(group => group.First().Ciudad).ToList();
            string spinnerFirstText = Resources.GetString(Resource.String.coberturas_select_departament);
            linesstring.Insert(0, spinnerFirstText);
            string[] type = Resources.GetStringArray(Resource.Array.transaction_type_array);
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(Activity, Resource.Layout.payment_center_spinner_item, linesstring);
            adapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_items_payment);
            cityMaterialSpinner.Adapter = adapter;
            cityMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
        }

        private void SetCategorySpinnerAdapter()
        {
            addressContainerRelativeLayout.Visibility = ViewStates.Visible;
            // This builds the same distinct list by Tipo. Showing the address container here
            // reveals the search area once data is present.
            List<string> linesstring = branchesList.GroupBy(x => x.Tipo).Select(group => group.First().Tipo).ToList();
            string spinnerFirstText = Resources.GetString(Resource.String.common_category_select);
            linesstring.Insert(0, spinnerFirstText);
            string[] type = Resources.GetStringArray(Resource.Array.transaction_type_array);
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(Activity, Resource.Layout.payment_center_spinner_item, linesstring);
            adapter.SetDropDownViewResource(Resource.Layout.spinner_dropdown_items_payment);
            categoryMaterialSpinner.Adapter = adapter;
            categoryMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
        }

        public List<GetPaymentPointsListaPuntosPago> GetbranchesPointList()
        {
            return branchesList;
        }

        public string getCitySelected()
        {
            // The returned text can be the prompt string at index 0 when no real city has been
            // picked.
            return cityMaterialSpinner.SelectedItem.ToString();
        }

        public string getCategorySelected()
        {
            return categoryMaterialSpinner.SelectedItem.ToString();
        }

        public void ChangeMarketsList(List<GetPaymentPointsListaPuntosPago> list)
        {
            // All existing markers are removed before the filtered list is drawn.
            googleMap.Clear();
            try
            {
                list.ForEach(item =>
                {
                    BitmapDescriptor marker = BitmapDescriptorFactory.FromResource(Resource.Drawable.new_default_payment_point_icon);
                    // Commas become dots before the invariant parse, so "4,6097" and "4.6097" both
                    // give 4.6097.
                    var latitud = double.Parse(item.Latitud.Replace(",", "."), CultureInfo.InvariantCulture);
                    var longitud = double.Parse(item.Longitud.Replace(",", "."), CultureInfo.InvariantCulture);
                    var marketOnMap = googleMap.AddMarker(new MarkerOptions()
                        .SetPosition(new LatLng(latitud, longitud))
                        .SetTitle(item.Titulo)
                        .SetIcon(marker)
                    );
                    // The address and detail are packed as "address|detail|" for OnMarkerClick to
                    // split later.
                    marketOnMap.Tag = $"{item.Direccion}|{item.Detalle}|";
                });
            }
            catch (Exception ex)
            {
                // A parse failure stops the ForEach. Markers added before the failing item stay on
                // the map, and later items are skipped.
                Android.Util.Log.Debug("TAG - Exception", ex.Message);
            }
        }

        public bool OnMarkerClick(Marker marker)
        {
            ShowMarkerCard();
            // Returning true below suppresses the map's default marker handling, so the info
            // window is opened explicitly here.
            marker.ShowInfoWindow();
            markerTitleTextView.Text = marker.Title;
            var latitude = marker.Position.Latitude;
            var longitude = marker.Position.Longitude;
            latitud = latitude.ToString(CultureInfo.InvariantCulture);
            longitud = longitude.ToString(CultureInfo.InvariantCulture);
            // A tag such as "Av. 1|Mon-Fri|" splits into ["Av. 1", "Mon-Fri", ""]. Index 0 is the
            // address and index 1 is the detail.
            string[] data = marker.Tag.ToString().Split("|", StringSplitOptions.None);
            markerAddressTextView.Text = data[0];
            string bold = "<b>" + GetString(Resource.String.branches_payment_menu_card_info_label) + "</b> ";
            // The detail is shown after a bold label that Html.FromHtml renders.
            markerDetailTextView.TextFormatted = Html.FromHtml(bold + " " + data[1]);
            return true;
        }

        public void ShowInternetError()
        {
            notConnectionLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notConnectionLinearLayout);
            currentView = notConnectionLinearLayout;
        }

        private void ShowTextView(TextView textView, string text)
        {
            textView.Visibility = ViewStates.Visible;
            textView.Text = text;
        }

        private void HideTextView(TextView textView)
        {
            textView.Visibility = ViewStates.Gone;
        }

        public void HideMarkerCard()
        {
            infoMarkerLinearLayout.Visibility = ViewStates.Gone;
        }

        public void ShowMapLauncher()
        {
            // latitud and longitud hold the last clicked marker's coordinates. They are null until
            // a marker is clicked, and null concatenates as empty text. The encoded marker title is
            // appended in parentheses as the label.
            Uri gmmIntentUri = Uri.Parse("geo:0,0?q=" + latitud + "," + longitud + "(" + Uri.Encode(markerTitleTextView.Text) + ")");
            // An ACTION_VIEW intent with a geo URI, for example geo:0,0?q=4.6,-74.08(Branch), lets
            // an installed map app open at that point with the label.
            Intent intentMap = new Intent(Intent.ActionView, gmmIntentUri);
            StartActivity(intentMap);
        }

        public void ShowSystemError()
        {
            retryErrorLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(retryErrorLinearLayout);
            currentView = retryErrorLinearLayout;
        }

        /// <summary>
        /// Searched addresses are centered at zoom 15, which is wider than the MIN_ZOOM used for
        /// the device position.
        /// </summary>
        private void UpdateCameraPosition(LatLng pos)
        {
            CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
            builder.Target(pos);
            builder.Zoom(15);
            CameraPosition cameraPosition = builder.Build();
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
            googleMap.AnimateCamera(cameraUpdate);
        }

        /// <summary>
        /// The system calls this, and so does GetPosition with a cached fix.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            LatLng latLng = new LatLng(location.Latitude, location.Longitude);
            CameraUpdate cameraPos = CameraUpdateFactory.NewLatLngZoom(latLng, MIN_ZOOM);
            googleMap.AnimateCamera(cameraPos);
            // Updates stop after the first fix, so the camera centers once and does not follow the
            // device afterwards.
            locationManager.RemoveUpdates(this);

        }

        public string GetAutoCompletedOptions()
        {
            return searchAutoCompleteTextView.Text;
        }

        public string GetApiKey()
        {
            // This key comes from string resources.
            string key = Resources.GetString(Resource.String.api_geo_code_key);
            return key;
        }

        public void ShowSelectedPosition(ApiGeoCode apiGeoCode)
        {
            SendAnalyticsEvent("Puntos_de_atención_y_pago", "Tap", "Confirmar dirección");
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            // The keyboard is hidden before the camera moves, so the result is not covered.
            imm.HideSoftInputFromWindow(searchAutoCompleteTextView.WindowToken, HideSoftInputFlags.NotAlways);
            // Only the first geocoding result is used. An empty results array makes this index
            // throw.
            LatLng pos = new LatLng(apiGeoCode.results[0].geometry.location.lat, apiGeoCode.results[0].geometry.location.lng);
            UpdateCameraPosition(pos);
        }

        public void ShowAutoCompletedOptions(string[] predictiveText)
        {
            ArrayAdapter adapter = null;
            // A new adapter replaces the old one on each call, so only the latest suggestions
            // appear.
            adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, predictiveText);
            searchAutoCompleteTextView.Adapter = adapter;
        }

        public void UpdateCamera()
        {
            // This re-registers for location updates and re-reads the last known fix, which
            // recenters the camera once more.
            UpdatePosition();
        }

        /// <summary>
        /// Binds every view field used elsewhere in the class. It must run before OnViewCreated's
        /// setup steps, which dereference these fields.
        /// </summary>
        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            googleMapView = view.FindViewById<MapView>(Resource.Id.googleMapView);
            notGPSRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.notGPSRelativeLayout);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            mapContentRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.mapContentRelativeLayout);
            enableGPSButton = view.FindViewById<Button>(Resource.Id.enableGPSButton);
            cityMaterialSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.cityMaterialSpinner);
            categoryMaterialSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.categoryMaterialSpinner);
            infoMarkerLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.infoMarkerLinearLayout);
            markerTitleTextView = view.FindViewById<TextView>(Resource.Id.markerTitleTextView);
            markerAddressTextView = view.FindViewById<TextView>(Resource.Id.markerAddressTextView);
            markerDetailTextView = view.FindViewById<TextView>(Resource.Id.markerDetailTextView);
            closeMarkerImageView = view.FindViewById<ImageView>(Resource.Id.closeMarkerImageView);
            notConnectionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notConnectionLinearLayout);
            googleMapLauncherButton = view.FindViewById<Button>(Resource.Id.googleMapLauncherButton);
            notConnectionRetryButton = view.FindViewById<Button>(Resource.Id.notConnectionRetryButton);
            searchAutoCompleteTextView = view.FindViewById<AutoCompleteTextView>(Resource.Id.searchAutoCompleteTextView);
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
            retryErrorLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.retryErrorLinearLayout);
            addressContainerRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.addressContainerRelativeLayout);
            headerLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.headerLinearLayout);
        }
    }
}
