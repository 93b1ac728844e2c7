// Stand-in for Xamarin.Essentials.Preferences on the device: kept in memory for the app's run.
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool Get(string key, bool defaultValue)
        {
            lock (Values) return Values.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;
        }

        public static void Set(string key, bool value)
        {
            lock (Values) Values[key] = value;
        }

        public static void Clear()
        {
            lock (Values) Values.Clear();
        }
    }
}
