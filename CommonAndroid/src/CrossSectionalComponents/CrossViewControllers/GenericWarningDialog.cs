/*
 * Shows a warning with two choices, either as its own translucent activity or through
 * ViewGenericDialogWarning, which builds a non-cancellable Dialog over the caller's activity.
 * Cancel only dismisses the dialog. Accept calls FinishAffinity, which finishes the given activity
 * and the activities below it in the task that share its affinity, without dismissing the dialog
 * first.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace Common_Android.CrossSectionalComponents.CrossViewControllers
{
    [Activity(Theme = "@style/MyThemeTranslucentMessage",
      ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
      ScreenOrientation = ScreenOrientation.Portrait)]
    public class GenericWarningDialog : Activity
    {
        private static Dialog customDialog;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_generic_warning);
        }

        public static void ViewGenericDialogWarning(Activity activity, string messageWarning)
        {
            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucentMessage);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.dialog_generic_warning);


            Button cancelButton = customDialog.FindViewById<Button>(Resource.Id.btnCancelarWarning);
            Button acceptButton = customDialog.FindViewById<Button>(Resource.Id.btnAceptarWarning);
            TextView message = customDialog.FindViewById<TextView>(Resource.Id.lblMessageWarning);

            message.Text = messageWarning;

            cancelButton.Click += (s, arg) =>
            {
                customDialog.Dismiss();
            };

            // FinishAffinity runs on the activity passed in, not on this class, so it is that
            // activity's task that closes.
            acceptButton.Click += (s, arg) =>
            {
                activity.FinishAffinity();
            };
            customDialog.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
            customDialog.Show();
        }


    }
}
