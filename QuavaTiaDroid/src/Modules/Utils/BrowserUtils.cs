/*
 * Opens a URL with an ACTION_VIEW intent so the system picks an app to show it; null or empty URLs
 * are ignored.
 */
using Android.App;
using Android.Content;
using System;
using Plugin.CurrentActivity;

namespace QuavaTia.Droid.Modules.Utils
{
    public class BrowserUtils
    {
        public static void OpenBrowser(Activity activity, String url)
        {
            // The string is not checked beyond emptiness; if no app handles the intent,
            // StartActivity throws ActivityNotFoundException.
            if (!String.IsNullOrEmpty(url))
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                activity.StartActivity(intent);
            }
        }
    }
}
