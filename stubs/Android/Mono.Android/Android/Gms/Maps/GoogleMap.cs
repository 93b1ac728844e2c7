// Stand-in for Android.Gms.Maps.GoogleMap (Xamarin.GooglePlayServices.Maps): the map of a MapView on
// the stand-in device. It keeps its markers and its camera; a camera move is followed by the
// camera-idle callback, and the host taps the map (Android.Host.Device.TapMap): on a marker, the
// marker-click listener hears it; elsewhere, the map is dragged there and the camera comes to rest.
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps.Model;
using Android.Runtime;

namespace Android.Gms.Maps
{
    public sealed class GoogleMap : Java.Lang.Object
    {
        // How close (in degrees) a tap must be to a marker to hit it.
        const double MarkerHitRadius = 0.0005;

        readonly List<Marker> markers = new List<Marker>();
        readonly MapView view;
        IOnMarkerClickListener markerClickListener;
        IOnCameraIdleListener cameraIdleListener;
        bool myLocationEnabled;
        bool idlePending;

        internal GoogleMap(MapView view) => this.view = view;

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);

        public UiSettings UiSettings { get; } = new UiSettings();

        public bool MyLocationEnabled
        {
            get => myLocationEnabled;
            set
            {
                myLocationEnabled = value;
                view.ShowLocationButton(value);
            }
        }

        internal IReadOnlyList<Marker> Markers => markers;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            markers.Add(marker);
            return marker;
        }

        public void Clear() => markers.Clear();

        public void AnimateCamera(CameraUpdate update) => Move(update);

        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => markerClickListener = listener;

        public void SetOnCameraIdleListener(IOnCameraIdleListener listener) => cameraIdleListener = listener;

        internal int IndexOf(Marker marker) => markers.IndexOf(marker);

        void Move(CameraUpdate update)
        {
            CameraPosition = new CameraPosition(update.Target ?? CameraPosition.Target, update.Zoom ?? CameraPosition.Zoom);
            if (idlePending) return;
            idlePending = true;
            Host.Device.Loop.Post(() =>
            {
                idlePending = false;
                cameraIdleListener?.OnCameraIdle();
            });
        }

        // The host taps the map (on the UI thread).
        internal void Tap(LatLng point)
        {
            var hit = markers.Where(m => Distance(m.Position, point) <= MarkerHitRadius).OrderBy(m => Distance(m.Position, point)).FirstOrDefault();
            if (hit != null)
            {
                ClickMarker(hit);
                return;
            }
            Move(new CameraUpdate(point, null));
        }

        // A tap on a marker: the listener, or else the map's own answer (info window, camera on it).
        internal void ClickMarker(Marker marker)
        {
            if (markerClickListener != null && markerClickListener.OnMarkerClick(marker)) return;
            marker.ShowInfoWindow();
            Move(new CameraUpdate(marker.Position, null));
        }

        static double Distance(LatLng a, LatLng b) => System.Math.Sqrt(System.Math.Pow(a.Latitude - b.Latitude, 2) + System.Math.Pow(a.Longitude - b.Longitude, 2));

        public interface IOnMarkerClickListener : IJavaObject
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface IOnCameraIdleListener : IJavaObject
        {
            void OnCameraIdle();
        }
    }
}
