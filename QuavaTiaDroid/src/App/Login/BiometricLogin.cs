using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.Fingerprint;
using QuavaTia.Droid.App.Utils;

namespace QuavaTia.Droid.App.Login
{
    /// <summary>
    /// The fingerprint login settings of the device, kept in the app's private preferences:
    /// whether the user turned the fingerprint login on, whether credentials of a successful
    /// password login are stored for it, and how many times the activation was offered.
    /// </summary>
    public class BiometricLogin
    {
        private const string PREFERENCES_NAME = "biometric_login";
        private const string KEY_ACTIVE = "biometricAuthenticationActive";
        private const string KEY_HAS_DATA = "hasBiometricAuthData";
        private const string KEY_ACTIVATION_REQUESTS = "biometricActivationRequests";

        private readonly ISharedPreferences preferences;

        /// <summary>
        /// The activity is the one the fingerprint prompt shows over.
        /// </summary>
        public BiometricLogin(Context context, Activity activity)
        {
            preferences = context.GetSharedPreferences(PREFERENCES_NAME, FileCreationMode.Private);
            CrossFingerprint.SetCurrentActivityResolver(() => activity);
        }

        /// <summary>
        /// True when the fingerprint login is on, credentials are stored for it and the device can
        /// read a fingerprint.
        /// </summary>
        public async Task<bool> ShouldTryBiometricLogin()
        {
            if (!CheckIfHasBiometricAuthActive() || !preferences.GetBoolean(KEY_HAS_DATA, false))
            {
                return false;
            }
            (string username, string password) = await LoginUtils.GetUserCredentials();
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                return false;
            }
            return await CrossFingerprint.Current.IsAvailableAsync();
        }

        /// <summary>
        /// True while the fingerprint login is off, the activation was offered fewer than
        /// maxRequests times and the device can read a fingerprint.
        /// </summary>
        public async Task<bool> ShouldAskForBiometricActivation(int maxRequests)
        {
            if (CheckIfHasBiometricAuthActive() || GetNumberOfBiometricActivationRequest() >= maxRequests)
            {
                return false;
            }
            return await CrossFingerprint.Current.IsAvailableAsync();
        }

        public bool CheckIfHasBiometricAuthActive()
        {
            return preferences.GetBoolean(KEY_ACTIVE, false);
        }

        public void SetBiometricAuthenticationActive(bool isActive)
        {
            preferences.Edit().PutBoolean(KEY_ACTIVE, isActive).Apply();
        }

        /// <summary>
        /// Set after a successful password login, whose credentials LoginUtils stores.
        /// </summary>
        public void SetHasBiometricAuthData(bool hasData)
        {
            preferences.Edit().PutBoolean(KEY_HAS_DATA, hasData).Apply();
        }

        public int GetNumberOfBiometricActivationRequest()
        {
            return preferences.GetInt(KEY_ACTIVATION_REQUESTS, 0);
        }

        public void SetNumberOfBiometricActivationRequest(int number)
        {
            preferences.Edit().PutInt(KEY_ACTIVATION_REQUESTS, number).Apply();
        }
    }
}
