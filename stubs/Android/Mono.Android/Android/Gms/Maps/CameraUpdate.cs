// Stand-in for Android.Gms.Maps.CameraUpdate (Xamarin.GooglePlayServices.Maps): where a camera move
// goes.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float? zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; }

        // Null keeps the zoom.
        internal float? Zoom { get; }
    }
}
