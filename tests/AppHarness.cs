using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Host;
using Backend;
using Data.services.Caching;
using Data.services.Properties;
using QuavaTia.Droid.Modules.Firebase;
using QuavaTia.Droid.Modules.Main;

namespace Tests
{
    /// <summary>
    /// The app on the stand-in device, talking to the backend replacement: starts the backend on a
    /// free loopback port, points the app at it and launches the app from MainActivity, then waits
    /// until the first screen is up. Tests drive the app through the host API
    /// (Android.Host.Device) and check the backend's Store; disposing stops both.
    /// </summary>
    public sealed class AppHarness : IDisposable
    {
        public AppHarness()
        {
            // A fresh device: nothing stored by an earlier run of the app.
            Realms.Realm.GetInstance().RemoveAll();
            // A fresh app process too: the app's statics outlive the device in this process. The
            // remote-config holder sets its defaults once (the device's start wipes them, and
            // without them an error response throws in the app's SSL check), DataManager keeps what
            // an earlier test's flows left (the summary's reload flags, a pending migration), and
            // the service tokens belong to an earlier run's backend.
            typeof(RemoteFirebaseAndroid).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            FirebaseRemoteConfigValues.needCallFirebase = true;
            Common.functions.DataManager.ReloadViewResumen = false;
            Common.functions.DataManager.SelectedRowSupply = false;
            Common.functions.DataManager.MigrationToken = null;
            Common.functions.DataManager.MigrationAccountBody = null;
            foreach (var service in ServiceDataManager.tokensServices.Keys.ToList()) ServiceDataManager.tokensServices[service] = string.Empty;
            foreach (var service in ServiceDataManager.tokensServicesUID.Keys.ToList()) ServiceDataManager.tokensServicesUID[service] = string.Empty;
            foreach (var service in ServiceDataManager.tokensServicesUniqueId.Keys.ToList()) ServiceDataManager.tokensServicesUniqueId[service] = string.Empty;
            Backend = Server.Start(0);
            ServicesConstants.BackendUrl = Backend.Url;

            var root = RepoRoot();
            Device.Start(typeof(MainActivity).Assembly,
                Path.Combine(root, "QuavaTiaDroid", "Resources"),
                Path.Combine(root, "CommonAndroid", "Resources"));
            Device.WaitIdle();
        }

        public Server Backend { get; }

        /// <summary>What the backend holds, for the assertions.</summary>
        public Store Store => Backend.Store;

        /// <summary>Taps a view and waits until the device is idle again.</summary>
        public static void Tap(string view)
        {
            Device.Click(view);
            Device.WaitIdle();
        }

        /// <summary>Passes the three onboarding pages of a fresh start to the public home.</summary>
        public static void PassOnboarding()
        {
            for (int page = 0; page < 3; page++)
            {
                Device.Click("btnOnboardingStart");
                Device.WaitIdle();
            }
        }

        /// <summary>
        /// From a fresh start, logs in with the password as the seeded user (or another), says No to
        /// the fingerprint offer (when it comes) and waits for the private home.
        /// </summary>
        public static void LogIn(string user = "ana.gomez@correo.test", string password = "Clave2024*")
        {
            PassOnboarding();
            Tap("btn_login");
            LogInHere(user, password);
        }

        /// <summary>
        /// On the log-in screen: types the user and password, enters, and says No to the
        /// fingerprint offer (when it comes).
        /// </summary>
        public static void LogInHere(string user, string password)
        {
            Device.Type("txtLoginUser", user);
            Device.Type("txtLoginPassword", password);
            Device.Click("btnLoginEnter");
            Device.WaitIdle();
            if (Device.GetScreen().Find("btnLoginDialogMessageDeny") != null)
            {
                Device.Click("btnLoginDialogMessageDeny");
                Device.WaitIdle();
            }
        }

        public void Dispose()
        {
            Device.Stop();
            Device.Network = true;
            Backend.Dispose();
        }

        // The folder with QuavaTia.slnx above the tests' own.
        static string RepoRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "QuavaTia.slnx"))) folder = folder.Parent;
            return folder.FullName;
        }
    }
}
