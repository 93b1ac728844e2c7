// Stand-in for Android.Content.ISharedPreferencesEditor (Mono.Android): changes to a preferences set,
// applied together.
using Android.Runtime;

namespace Android.Content
{
    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutString(string key, string value);

        // Removes every value of the set first, whatever the order of the calls.
        ISharedPreferencesEditor Clear();

        void Apply();
    }
}
