// Stand-in for Xamarin.Essentials.MainThread on the device: the stand-in device's UI thread.
using System;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        static readonly Android.OS.Handler Handler = new Android.OS.Handler();

        public static bool IsMainThread => Android.OS.Looper.MyLooper() != null;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Handler.Post(action);
        }
    }
}
