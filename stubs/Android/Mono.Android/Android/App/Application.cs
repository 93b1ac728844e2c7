// Stand-in for Android.App.Application (Mono.Android): the app's process-wide context. An app's own
// subclass (marked [Application]) is created by the stand-in device at start, and its OnCreate
// runs before the launcher activity.
using System;
using Android.Runtime;

namespace Android.App
{
    public class Application : Android.Content.ContextWrapper
    {
        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public static Android.Content.Context Context => Host.Device.Application;

        public virtual void OnCreate()
        {
        }
    }
}
