/*
 * Shows a success message, either as its own translucent activity or through
 * ViewGenericDialogSuccess. That method builds a non-cancellable Dialog over the caller's
 * activity, sets the message and shows it. Back and outside taps do not close it; only the accept
 * button does.
 */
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
    public class GenericSuccessDialog : Activity
    {
        /// <summary>
        /// Overwritten by each ViewGenericDialogSuccess call. The button handler dismisses whatever
        /// dialog this field holds when it is clicked.
        /// </summary>
        private static Dialog customDialogSuccess;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_generic_success);
        }

        public static void ViewGenericDialogSuccess(Activity activity, string messageSuccess)
        {
            customDialogSuccess = new Dialog(activity, Resource.Style.MyThemeTranslucentMessage);
            customDialogSuccess.SetCancelable(false);
            customDialogSuccess.SetContentView(Resource.Layout.dialog_generic_success);


            Button acceptButton = customDialogSuccess.FindViewById<Button>(Resource.Id.btnAceptar);
            TextView message = customDialogSuccess.FindViewById<TextView>(Resource.Id.lblMessageSuccess);

            message.Text = messageSuccess;
            acceptButton.Click += (s, arg) =>
            {
                customDialogSuccess.Dismiss();
            };
            customDialogSuccess.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);

            customDialogSuccess.Show();


        }




    }
}
