// Stand-in for Android.Gms.Maps.Model.BitmapDescriptor (Xamarin.GooglePlayServices.Maps): a marker
// icon, remembered by its drawable id.
namespace Android.Gms.Maps.Model
{
    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) => ResourceId = resourceId;

        internal int ResourceId { get; }
    }
}
