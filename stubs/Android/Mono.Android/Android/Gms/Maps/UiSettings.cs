// Stand-in for Android.Gms.Maps.UiSettings (Xamarin.GooglePlayServices.Maps).
namespace Android.Gms.Maps
{
    public sealed class UiSettings : Java.Lang.Object
    {
        internal UiSettings()
        {
        }

        public bool MyLocationButtonEnabled { get; set; } = true;
    }
}
