// Stand-in for Android.Gms.Maps.IOnMapReadyCallback (Xamarin.GooglePlayServices.Maps).
using Android.Runtime;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback : IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }
}
