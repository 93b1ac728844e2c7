// Stand-in for Xamarin.Essentials.VersionTracking on the device: the version the host gives the app
// (Android.Host.Device.VersionName).
namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion => Android.Host.Device.VersionName;
    }
}
