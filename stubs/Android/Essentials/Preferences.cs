// Stand-in for Xamarin.Essentials.Preferences on the device: as on Android, the app's
// SharedPreferences file "{package}.xamarinessentials", which the device keeps across restarts and
// wipes on a fresh start.
using Android.App;
using Android.Content;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static ISharedPreferences Shared => Application.Context.GetSharedPreferences(Android.Host.Device.PackageName + ".xamarinessentials", FileCreationMode.Private);

        public static bool Get(string key, bool defaultValue) => Shared.GetBoolean(key, defaultValue);

        public static void Set(string key, bool value) => Shared.Edit().PutBoolean(key, value).Apply();

        public static void Clear() => Shared.Edit().Clear().Apply();
    }
}
