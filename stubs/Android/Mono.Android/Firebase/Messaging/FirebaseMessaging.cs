// Stand-in for Firebase.Messaging.FirebaseMessaging (Xamarin.Firebase.Messaging): push topics; the
// stand-in device records the subscriptions (Android.Host.Device.Analytics) and sends no pushes.
using Android.Gms.Tasks;

namespace Firebase.Messaging
{
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        FirebaseMessaging()
        {
        }

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public Task SubscribeToTopic(string topic) => DeviceTask.Run(() =>
        {
            Android.Host.Device.RecordAnalytics("firebase subscribe " + topic);
            return null;
        });
    }
}
