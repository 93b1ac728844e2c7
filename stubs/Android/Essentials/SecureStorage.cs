// Stand-in for Xamarin.Essentials.SecureStorage on the device: as on Android, kept in a
// SharedPreferences file of the app's (here unencrypted, in a file of its own), which the device
// keeps across restarts and wipes on a fresh start.
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static ISharedPreferences Shared => Application.Context.GetSharedPreferences(Android.Host.Device.PackageName + ".xamarinessentials.securestorage", FileCreationMode.Private);

        public static Task SetAsync(string key, string value)
        {
            Shared.Edit().PutString(key, value).Apply();
            return Task.CompletedTask;
        }

        public static Task<string> GetAsync(string key) => Task.FromResult(Shared.GetString(key, null));
    }
}
