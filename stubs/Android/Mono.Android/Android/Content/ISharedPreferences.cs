// Stand-in for Android.Content.ISharedPreferences (Mono.Android): a named set of the app's settings,
// kept by the stand-in device for the whole process (a restart keeps them, a fresh start wipes them).
using Android.Runtime;

namespace Android.Content
{
    public interface ISharedPreferences : IJavaObject
    {
        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }
}
