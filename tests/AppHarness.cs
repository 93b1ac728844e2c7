using System;
using System.IO;
using Android.Host;
using Backend;
using Data.services.Properties;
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
            Backend = Server.Start(0);
            ServicesConstants.BackendUrl = Backend.Url;

            var root = RepoRoot();
            Device.Start(typeof(MainActivity).Assembly,
                Path.Combine(root, "003_QuavaTiaDroid", "Resources"),
                Path.Combine(root, "004_CommonAndroid", "Resources"));
            Device.WaitIdle();
        }

        public Server Backend { get; }

        /// <summary>What the backend holds, for the assertions.</summary>
        public Store Store => Backend.Store;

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
