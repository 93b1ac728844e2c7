// Stand-in for Firebase.Crashlytics.FirebaseCrashlytics (Xamarin.Firebase.Crashlytics): the reports
// are recorded by the stand-in device (Android.Host.Device.CrashReports).
namespace Firebase.Crashlytics
{
    /// <summary>
    /// SetCrashlyticsCollectionEnabled is ignored here, unlike in the SDK, so every report is
    /// recorded.
    /// </summary>
    public sealed class FirebaseCrashlytics : Java.Lang.Object
    {
        FirebaseCrashlytics()
        {
        }

        public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();

        public void RecordException(Java.Lang.Throwable throwable) => Android.Host.Device.RecordCrashReport("exception " + throwable?.GetType().FullName + ": " + throwable?.Message);

        public void Log(string message) => Android.Host.Device.RecordCrashReport("log " + message);

        public void SetCrashlyticsCollectionEnabled(bool enabled)
        {
        }
    }
}
