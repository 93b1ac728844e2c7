// Stand-in for Xamarin.Essentials.Browser on the device: opening a page is an ACTION_VIEW intent for
// another app, which the stand-in device records and reports.
using System;
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1,
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchOptions options) => Open(uri);

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => Open(uri.AbsoluteUri);

        static Task Open(string uri)
        {
            Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)).AddFlags(ActivityFlags.NewTask));
            return Task.CompletedTask;
        }
    }
}
