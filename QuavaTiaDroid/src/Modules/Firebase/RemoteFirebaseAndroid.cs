using System.Collections.Generic;
using Android.App;
using Firebase.RemoteConfig;
using QuavaTia.Droid.Modules.Main;

namespace QuavaTia.Droid.Modules.Firebase
{
    /// <summary>
    /// Owns the Firebase remote config instance. Its defaults are the app's own values, so a
    /// failed fetch still leaves every key with a usable value.
    /// </summary>
    public class RemoteFirebaseAndroid
    {
        public const string KEY_URL_APP = "url_app";
        public const string KEY_VERSION_APP = "version_app_android";
        public const string KEY_ENCRYPTION_KEY_UAT = "encryption_key_uat";
        public const string KEY_SSL_VALUES = "ssl_values_android";
        public const string KEY_SSL_EXCEPTION_MESSAGE = "ssl_exception_message";

        private static RemoteFirebaseAndroid instance;

        private readonly FirebaseRemoteConfig remoteConfig;

        private RemoteFirebaseAndroid()
        {
            remoteConfig = FirebaseRemoteConfig.Instance;
            remoteConfig.SetDefaultsAsync(GetDefaults());
        }

        public static RemoteFirebaseAndroid GetInstance()
        {
            if (instance == null)
            {
                instance = new RemoteFirebaseAndroid();
            }
            return instance;
        }

        /// <summary>
        /// Fetches and activates the remote values; the listener copies them and goes on with the
        /// launch chain, whether the fetch succeeded or not.
        /// </summary>
        public static void FetchFirebaseValues(MainActivity activity)
        {
            GetInstance().remoteConfig.FetchAndActivate().AddOnCompleteListener(new RemoteFirebaseListener(activity));
        }

        public static string GetString(string key)
        {
            return GetInstance().remoteConfig.GetString(key);
        }

        /// <summary>
        /// The store URL is built from the package name; the SSL list starts empty, so no domain is
        /// pinned until remote config sends one.
        /// </summary>
        private static IDictionary<string, Java.Lang.Object> GetDefaults()
        {
            return new Dictionary<string, Java.Lang.Object>
            {
                { KEY_URL_APP, "https://play.google.com/store/apps/details?id=" + Application.Context.PackageName },
                { KEY_VERSION_APP, "" },
                { KEY_ENCRYPTION_KEY_UAT, "" },
                { KEY_SSL_VALUES, "{\"domainList\":[]}" },
                { KEY_SSL_EXCEPTION_MESSAGE, "No pudimos establecer una conexión segura con nuestros servidores. Por favor, inténtalo más tarde." }
            };
        }
    }
}
