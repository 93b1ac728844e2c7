// Stand-in for Android.Gms.Maps.MapView (Xamarin.GooglePlayServices.Maps): a view holding a map. The
// host sees the camera and the markers, picks a marker (a tap on it) or taps a point
// (Android.Host.Device.TapMap). With the my-location layer on, the view holds the my-location
// button (id 2, beside a view with id 1, as the real map lays them out); it moves the camera to
// the device's location.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps
{
    /// <summary>
    /// Builds its GoogleMap lazily on first use, posts GetMapAsync's callback to the UI loop, lets
    /// the host list and pick markers by title or index id, and adds the camera-to-location button
    /// when the my-location layer turns on.
    /// </summary>
    public class MapView : FrameLayout, Host.IPickable
    {
        GoogleMap map;
        RelativeLayout controls;
        ImageView locationButton;

        public MapView(Context context) : base(context)
        {
        }

        public MapView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal GoogleMap Map => map ?? (map = new GoogleMap(this));

        internal bool MapReady => map != null;

        public void GetMapAsync(IOnMapReadyCallback callback) => Host.Device.Loop.Post(() => callback.OnMapReady(Map));

        /// <summary>
        /// Empty, unlike the real MapView, whose map needs these lifecycle calls forwarded; here
        /// the map works without them.
        /// </summary>
        public void OnCreate(Bundle savedInstanceState)
        {
        }

        public void OnResume()
        {
        }

        public void OnPause()
        {
        }

        public void OnStop()
        {
        }

        public void OnDestroy()
        {
        }

        public void OnLowMemory()
        {
        }

        public void OnSaveInstanceState(Bundle outState)
        {
        }

        internal void ShowLocationButton(bool show)
        {
            if (controls == null && show)
            {
                controls = new RelativeLayout(Context);
                controls.AddView(new View(Context) { Id = 1 });
                locationButton = new ImageView(Context) { Id = 2 };
                locationButton.Click += (sender, e) =>
                {
                    var here = Host.Device.LocationManager.Last;
                    if (here != null && Host.Device.LocationEnabled) Map.AnimateCamera(CameraUpdateFactory.NewLatLng(new LatLng(here.Latitude, here.Longitude)));
                };
                controls.AddView(locationButton);
                AddView(controls);
            }
            if (controls != null) locationButton.Visibility = show && Map.UiSettings.MyLocationButtonEnabled ? ViewStates.Visible : ViewStates.Gone;
        }

        IEnumerable<string> Host.IPickable.PickableItems() => map == null ? Enumerable.Empty<string>() : map.Markers.Select(m => m.Title ?? m.Id);

        System.Action Host.IPickable.PickAction(int position)
        {
            var marker = map.Markers[position];
            return () => map.ClickMarker(marker);
        }

        internal override void Describe(Host.ViewInfo info)
        {
            var camera = Map.CameraPosition;
            info.Text = "camera " + camera.Target.Latitude.ToString(CultureInfo.InvariantCulture) + "," + camera.Target.Longitude.ToString(CultureInfo.InvariantCulture) + " zoom " + camera.Zoom.ToString(CultureInfo.InvariantCulture);
            info.Items = Map.Markers.Select(m => (m.Title ?? m.Id) + " @" + m.Position.Latitude.ToString(CultureInfo.InvariantCulture) + "," + m.Position.Longitude.ToString(CultureInfo.InvariantCulture)).ToList();
        }
    }
}
