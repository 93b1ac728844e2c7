using System;
using Android.Content;
using QuavaTia.Droid.Modules.Firebase;

namespace QuavaTia.Droid.Modules.Main
{
    /// <summary>
    /// Update check of the launch chain. The store reports no update to install in place, so the
    /// only update is the one remote config forces with a minimum version: then the update dialog
    /// stays up; otherwise the launch goes on to the certificate and session checks.
    /// </summary>
    public class InAppUpdates
    {
        /// <summary>
        /// async void, as an event handler: a failure in the checks that follow reaches the UI
        /// thread instead of vanishing in a task nobody awaits.
        /// </summary>
        public async void CheckUpdate(MainActivity activity, Intent intent)
        {
            if (IsUpdateRequired(activity.GetApplicationVersion(), FirebaseRemoteConfigValues.versionApp))
            {
                activity.showAlertUpdateApp();
            }
            else
            {
                await activity.ValidateSSLCertificate();
            }
        }

        /// <summary>
        /// True only when both versions parse and the installed one is lower, e.g. "1.2" against
        /// "1.10". An empty or unreadable remote version forces nothing.
        /// </summary>
        private bool IsUpdateRequired(string appVersion, string minimumVersion)
        {
            if (!Version.TryParse(appVersion, out Version installed) || !Version.TryParse(minimumVersion, out Version minimum))
            {
                return false;
            }
            return installed < minimum;
        }
    }
}
