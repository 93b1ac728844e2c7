// Stand-in for Firebase.Analytics.FirebaseAnalytics (Xamarin.Firebase.Analytics): the events are
// recorded by the stand-in device (Android.Host.Device.Analytics).
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    /// <summary>
    /// SetCurrentScreen records only the screen name, ignoring the activity and the class override.
    /// </summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        FirebaseAnalytics()
        {
        }

        static FirebaseAnalytics Instance { get; } = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => Instance;

        public void LogEvent(string name, Bundle parameters) => Android.Host.Device.RecordAnalytics("firebase event " + name + (parameters == null ? string.Empty : " " + parameters));

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) => Android.Host.Device.RecordAnalytics("firebase screen " + screenName);
    }
}
