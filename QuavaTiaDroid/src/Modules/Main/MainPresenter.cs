/*
 * Decides where the app goes after startup. It either fetches remote config or goes on to the
 * in-app update check, and on request from the activity it reads the stored session and the
 * onboarding flag to pick the next screen through IMainActivityView. The view is cleared in
 * OnDestroy, after which ValidateSession does nothing.
 */
using System;
using System.Runtime;
using Android.Content;
using Android.Util;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Firebase;
using Realms;
using Xamarin.Essentials;
using System.Linq;
using Data.models.Session;
using Android.Content.PM;
using QuavaTia.Droid.Modules.PublicZone.Onboarding;
using QuavaTia.Droid.Modules.PublicZone.PublicHome;
using Common.functions;

namespace QuavaTia.Droid.Modules.Main
{
    public class MainPresenter : BasePresenter
    {
        private IMainActivityView view;
        private bool flagOnboarding;
        private InAppUpdates inAppUpdates;
        string key = "flagOnboarding";
        public MainPresenter(IMainActivityView mainView)
        {
            view = mainView;
        }
        public void ValidateIfNeedCallRmFirebase(MainActivity activity, Intent intent)
        {
            if (FirebaseRemoteConfigValues.needCallFirebase)
            {
                RemoteFirebaseAndroid.FetchFirebaseValues(activity);
            }
            else
            {
                // The skip lasts one pass: the flag is set back, so the next call fetches remote
                // config again.
                FirebaseRemoteConfigValues.needCallFirebase = true;
                ValidateAppVersion(activity, intent);
            }
        }
        internal void ValidateAppVersion(MainActivity mainActivity, Intent intent)
        {
            inAppUpdates = new InAppUpdates();
            inAppUpdates.CheckUpdate(mainActivity, intent);
        }

        /// <summary>
        /// A null remote version or an exact string match means no update. Otherwise both versions
        /// are split on dots and compared part by part in needUpdate.
        /// </summary>
        private bool ValidateIfExistUpdate(string appVersion, string rmVersionApp)
        {
            if (rmVersionApp == null)
            {
                return false;
            }
            else if (appVersion == rmVersionApp)
            {
                return false;
            } else
            {
                return needUpdate(appVersion.Split('.'), rmVersionApp.Split('.'));
            }           
        }

        /// <summary>
        /// Compares numeric parts from left to right, and the first part that differs decides.
        /// Example: 1.2 against 1.10 reaches 2 and 10, so the result is true. When all shared parts
        /// match, the shorter version is older: 1.2 against 1.2.1 is true, and 1.2.1 against 1.2 is
        /// false.
        /// </summary>
        private bool needUpdate(string[] app, string[] update)
        {
            int index = 0;
            while (true)
            {
                if (Convert.ToUInt32(app[index]) != Convert.ToUInt32(update[index]))
                    return (Convert.ToUInt32(app[index]) < Convert.ToUInt32(update[index]));
                if (index + 1 == app.Length && index + 1 < update.Length)
                    return true;
                if (index + 1 == update.Length && index + 1 < app.Length)
                    return false;
                index++;
            }
        }
        public void ValidateSession()
        {
            Log.Info("Login", "ValidateSession");
            var session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            // The onboarding flag defaults to false when it was never stored, so a fresh install
            // with no session goes to onboarding.
            flagOnboarding = Preferences.Get(key, false);
            if (view == null) return;
            if (session == null)
            {
                Log.Info("Login", "user is null");
                if (!flagOnboarding)
                    view.navigateToOnBoarding();
                else
                    view.navigateToPublicHome();
            }
            else
            {
                // Tracking happens only when LoginSilence was already set by an earlier pass; the
                // last line of this branch is what sets it.
                if (DataManager.LoginSilence)
                    AdobeHelper.TarckActionGeneralLogin(true, "loginOK", "200", "Login sucessful", "Silent");
                Log.Info("Login", "user is different than null");
                view.navigateToValidateSession();
                DataManager.LoginSilence = true;
            }
            }
        public override void OnDestroy()
        {
            view = null;
        }
    }
}
