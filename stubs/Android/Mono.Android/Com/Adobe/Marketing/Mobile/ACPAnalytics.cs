// Stand-in for Com.Adobe.Marketing.Mobile.ACPAnalytics (the Adobe Experience Platform SDK binding).
namespace Com.Adobe.Marketing.Mobile
{
    public sealed class ACPAnalytics : Java.Lang.Object
    {
        ACPAnalytics()
        {
        }

        public static void RegisterExtension()
        {
        }

        public static string ExtensionVersion() => "1.2.9";

        // The stand-in device has no analytics server, so there is no tracking identifier.
        public static void GetTrackingIdentifier(IAdobeCallback callback) => Android.Host.Device.Loop.Post(() => callback?.Call(null));
    }
}
