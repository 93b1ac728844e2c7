// Stand-in for Android.Gms.Maps.Model.BitmapDescriptorFactory (Xamarin.GooglePlayServices.Maps).
namespace Android.Gms.Maps.Model
{
    public sealed class BitmapDescriptorFactory : Java.Lang.Object
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }
}
