// Stand-in for Xamarin.Essentials.Connectivity / NetworkAccess on the device: the device's network
// (Android.Host.Device.Network).
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4,
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => Android.Host.Device.Network ? NetworkAccess.Internet : NetworkAccess.None;
    }
}
