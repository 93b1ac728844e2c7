using System;
using Firebase.Crashlytics;

namespace QuavaTia.Droid.App
{
    /// <summary>
    /// Sends crashes and handled exceptions to Firebase Crashlytics.
    /// </summary>
    public class CrashReporting_Android
    {
        private readonly FirebaseCrashlytics crashlytics;

        public CrashReporting_Android()
        {
            crashlytics = FirebaseCrashlytics.Instance;
        }

        public void CrashReportingInit()
        {
            crashlytics.SetCrashlyticsCollectionEnabled(true);
        }

        /// <summary>
        /// The message goes to the report's log. A managed exception has no Java counterpart, so it
        /// is recorded as a Java exception carrying the message.
        /// </summary>
        public void SendException(Exception exception, string message)
        {
            crashlytics.Log(message);
            crashlytics.RecordException(exception as Java.Lang.Throwable ?? new Java.Lang.Exception(message));
        }
    }
}
