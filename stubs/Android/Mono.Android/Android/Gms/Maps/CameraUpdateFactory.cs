// Stand-in for Android.Gms.Maps.CameraUpdateFactory (Xamarin.GooglePlayServices.Maps).
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public sealed class CameraUpdateFactory : Java.Lang.Object
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);

        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate(latLng, null);

        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(cameraPosition.Target, cameraPosition.Zoom);
    }
}
