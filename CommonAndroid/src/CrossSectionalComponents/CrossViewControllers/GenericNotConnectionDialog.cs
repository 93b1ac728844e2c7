/*
 * Tells the user there is no connection, either as its own translucent activity or as a
 * non-cancellable Dialog built over a caller's activity. The dialog shows no caller text. Its only
 * button closes it and opens the system wireless settings screen, and that button is the only way
 * out.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace Common_Android.CrossSectionalComponents.CrossViewControllers
{
    [Activity(Theme = "@style/MyThemeTranslucentMessage",
      ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
      ScreenOrientation = ScreenOrientation.Portrait)]
    public class GenericNotConnectionDialog : Activity
    {

        private static Dialog customDialogNotConnection;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_generic_notconnection);
        }

        public static void ViewGenericDialogNotConnection(Activity activity)
        {
            customDialogNotConnection = new Dialog(activity, Resource.Style.MyThemeTranslucentMessage);
            customDialogNotConnection.SetCancelable(false);
            customDialogNotConnection.SetContentView(Resource.Layout.dialog_generic_notconnection);

            Button buttonActivate = customDialogNotConnection.FindViewById<Button>(Resource.Id.btnActivateNotConnection);
            

            buttonActivate.Click += (object s, EventArgs arg) => {
                // Dismiss runs first, so the dialog is gone even if starting the settings screen
                // throws. Any exception, such as no app handling the intent, is swallowed, and the
                // user stays on the current screen.
                try
                {
                    customDialogNotConnection.Dismiss();
                    activity.StartActivity(new Intent(Android.Provider.Settings.ActionWirelessSettings));
                }
                catch (Exception)
                {
                }

            };
            customDialogNotConnection.Window.SetStatusBarColor(Color.Transparent);
            customDialogNotConnection.Show();
        }
    }
}
