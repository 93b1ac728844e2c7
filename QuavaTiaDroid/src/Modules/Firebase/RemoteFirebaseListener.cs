using Android.Gms.Tasks;
using Data.services.Base;
using QuavaTia.Droid.Modules.Main;

namespace QuavaTia.Droid.Modules.Firebase
{
    /// <summary>
    /// Receives the end of the remote config fetch and hands the values to the app.
    /// </summary>
    public class RemoteFirebaseListener : Java.Lang.Object, IOnCompleteListener
    {
        private readonly MainActivity activity;

        public RemoteFirebaseListener(MainActivity activity)
        {
            this.activity = activity;
        }

        /// <summary>
        /// A failed fetch keeps the last activated values or the defaults, so the launch goes on
        /// either way, with the version check.
        /// </summary>
        public void OnComplete(Task task)
        {
            FirebaseRemoteConfigValues.urlApp = RemoteFirebaseAndroid.GetString(RemoteFirebaseAndroid.KEY_URL_APP);
            FirebaseRemoteConfigValues.versionApp = RemoteFirebaseAndroid.GetString(RemoteFirebaseAndroid.KEY_VERSION_APP);
            FirebaseRemoteConfigValues.EncryptionKeyUat = RemoteFirebaseAndroid.GetString(RemoteFirebaseAndroid.KEY_ENCRYPTION_KEY_UAT);
            FirebaseRemoteConfigValues.needCallFirebase = false;
            activity.ValidateVersionApp();
        }

        /// <summary>
        /// Copies the SSL pinning whitelist and the message of the SSL error screen into the data
        /// layer, which checks every connection against them.
        /// </summary>
        public void FetchWhitelistValues()
        {
            SSLRemoteConfigValues.Instance.SSLValues = RemoteFirebaseAndroid.GetString(RemoteFirebaseAndroid.KEY_SSL_VALUES);
            SSLRemoteConfigValues.Instance.SSLExceptionMessage = RemoteFirebaseAndroid.GetString(RemoteFirebaseAndroid.KEY_SSL_EXCEPTION_MESSAGE);
        }
    }
}
