// Part of the stand-in device (not an Android API): the app's SharedPreferences files, in memory for
// the whole process, so that Device.Restart keeps them as a phone keeps them across launches.
using System.Collections.Generic;
using Android.Content;

namespace Android.Host
{
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> Files = new Dictionary<string, SharedPreferences>();

        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        SharedPreferences()
        {
        }

        public static SharedPreferences Open(string name)
        {
            lock (Files)
            {
                if (!Files.TryGetValue(name ?? string.Empty, out var file)) Files[name ?? string.Empty] = file = new SharedPreferences();
                return file;
            }
        }

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public int GetInt(string key, int defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        // As on Android, reading a value stored with another type throws ClassCastException.
        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                if (!values.TryGetValue(key, out var value)) return defValue;
                if (value is T typed) return typed;
                throw new Java.Lang.ClassCastException(value.GetType().Name + " cannot be cast to " + typeof(T).Name);
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences file;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences file) => this.file = file;

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public void Apply()
            {
                lock (file.values)
                    foreach (var pair in changes) file.values[pair.Key] = pair.Value;
            }

            Editor Put(string key, object value)
            {
                changes[key] = value;
                return this;
            }
        }
    }
}
