using Android.App;
using Android.OS;
using Firebase.Analytics;

namespace QuavaTia.Droid.Modules.Analytics
{
    /// <summary>
    /// Screen views and events for Firebase Analytics. One instance for the process, bound to the
    /// application context.
    /// </summary>
    public class AnalyticsAndroid
    {
        private static AnalyticsAndroid instance;

        private readonly FirebaseAnalytics firebaseAnalytics;

        private AnalyticsAndroid()
        {
            firebaseAnalytics = FirebaseAnalytics.GetInstance(Application.Context);
        }

        public static AnalyticsAndroid GetInstance()
        {
            if (instance == null)
            {
                instance = new AnalyticsAndroid();
            }
            return instance;
        }

        public static void SendScreen(Activity activity, string screenName)
        {
            GetInstance().firebaseAnalytics.SetCurrentScreen(activity, screenName, null);
        }

        /// <summary>
        /// One event with one parameter, e.g. ("Home_público", "Tap", "Iniciar sesión").
        /// </summary>
        public static void SendEvent(string eventId, string paramName, string value)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(paramName, value);
            GetInstance().firebaseAnalytics.LogEvent(eventId, bundle);
        }
    }
}
