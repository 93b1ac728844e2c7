// Stand-in for Android.OS.Bundle (Mono.Android): a map of named values (intent extras, fragment
// arguments).
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle b)
        {
            PutAll(b);
        }

        public bool IsEmpty => map.Count == 0;

        public int Size() => map.Count;

        /// <summary>
        /// A copy; Android's keySet is a live view, so removing from it changes the bundle there.
        /// </summary>
        public ICollection<string> KeySet() => map.Keys.ToList();

        public bool ContainsKey(string key) => map.ContainsKey(key);

        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var value) ? Wrap(value) : null;

        public string GetString(string key) => map.TryGetValue(key, out var value) ? value as string : null;

        public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;

        public bool GetBoolean(string key) => GetBoolean(key, false);

        public bool GetBoolean(string key, bool defaultValue) => map.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => map.TryGetValue(key, out var value) && value is int i ? i : defaultValue;

        public void PutString(string key, string value) => map[key] = value;

        public void PutInt(string key, int value) => map[key] = value;

        public void PutBoolean(string key, bool value) => map[key] = value;

        public void PutAll(Bundle bundle)
        {
            foreach (var pair in bundle.map) map[pair.Key] = pair.Value;
        }

        public void Remove(string key) => map.Remove(key);

        internal void Put(string key, object value) => map[key] = value;

        public override string ToString() => "Bundle[{" + string.Join(", ", map.Select(p => p.Key + "=" + p.Value)) + "}]";
    }
}
