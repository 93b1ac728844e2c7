// Part of the stand-in device (not an Android API): the app's SharedPreferences files, in memory for
// the whole process, so that Device.Restart keeps them as a phone keeps them across launches;
// Device.Start wipes them (a fresh device). Xamarin.Essentials' Preferences and SecureStorage keep
// their values here too, as they do on Android.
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

        // Empties every file (the app may still hold one from its last run).
        internal static void Wipe()
        {
            lock (Files)
                foreach (var file in Files.Values)
                    lock (file.values) file.values.Clear();
        }

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public int GetInt(string key, int defValue) => Get(key, defValue);

        public string GetString(string key, string defValue) => Get(key, defValue);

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
            bool clear;

            public Editor(SharedPreferences file) => this.file = file;

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public void Apply()
            {
                lock (file.values)
                {
                    if (clear) file.values.Clear();
                    foreach (var pair in changes)
                    {
                        // As on Android, putting null removes the value.
                        if (pair.Value == null) file.values.Remove(pair.Key);
                        else file.values[pair.Key] = pair.Value;
                    }
                }
            }

            Editor Put(string key, object value)
            {
                changes[key] = value;
                return this;
            }
        }
    }
}
