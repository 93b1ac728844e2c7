// Stand-in for Android.App.ActivityAttribute (Mono.Android): the manifest entry of an activity; the
// stand-in device starts the one with MainLauncher = true.
using System;
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Theme { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public Type ParentActivity { get; set; }

        public bool NoHistory { get; set; }

        public string Name { get; set; }
    }
}
