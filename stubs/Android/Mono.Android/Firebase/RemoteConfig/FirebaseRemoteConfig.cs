// Stand-in for Firebase.RemoteConfig.FirebaseRemoteConfig (Xamarin.Firebase.Config): the stand-in
// device has no Firebase project, so a fetch succeeds with no values from the server and the app's
// own defaults are the values it reads. A key with no default reads as "", as on Android. The
// defaults stay across restarts, as Android keeps them on disk; a fresh device has none.
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Tasks;

namespace Firebase.RemoteConfig
{
    public sealed class FirebaseRemoteConfig : Java.Lang.Object
    {
        readonly Dictionary<string, string> defaults = new Dictionary<string, string>();

        FirebaseRemoteConfig()
        {
        }

        public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();

        public Task SetDefaultsAsync(IDictionary<string, Java.Lang.Object> defaults)
        {
            var values = defaults.ToList();
            return DeviceTask.Run(() =>
            {
                lock (this.defaults)
                    foreach (var pair in values) this.defaults[pair.Key] = pair.Value?.ToString();
                return null;
            });
        }

        public Task FetchAndActivate() => DeviceTask.Run(() => false);

        public string GetString(string key)
        {
            lock (defaults) return defaults.TryGetValue(key, out var value) ? value : string.Empty;
        }

        // A fresh device (Android.Host.Device.Start).
        internal void Wipe()
        {
            lock (defaults) defaults.Clear();
        }
    }
}
