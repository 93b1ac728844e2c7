/*
 * Shows a modal error message in one of two ways: as its own translucent activity with the error
 * layout, or through ViewGenericDialogError. That method builds a Dialog over a caller's activity,
 * puts the text in it and shows it. The dialog cannot be closed with back or an outside tap, so
 * the accept button is its only way out.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;

namespace Common_Android.CrossSectionalComponents.CrossViewControllers
{
    [Activity(Theme = "@style/MyThemeTranslucentMessage",
      ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
      ScreenOrientation = ScreenOrientation.Portrait)]
    public class GenericErrorDialog : Activity
    {
        /// <summary>
        /// Replaced on each ViewGenericDialogError call. The button handler reads this field when
        /// clicked, so it dismisses whichever dialog the field holds at that moment.
        /// </summary>
        private static Dialog customDialogError;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_generic_error);
        }

        public static void ViewGenericDialogError(Activity activity, string messageError)
        {
            customDialogError = new Dialog(activity, Resource.Style.MyThemeTranslucentMessage);
            customDialogError.SetCancelable(false);
            customDialogError.SetContentView(Resource.Layout.dialog_generic_error);


            Button acceptButton = customDialogError.FindViewById<Button>(Resource.Id.btnAceptarError);
            TextView message = customDialogError.FindViewById<TextView>(Resource.Id.lblMessageError);

            acceptButton.Click += (s, arg) =>
                {
                    customDialogError.Dismiss();
                };

            message.Text = messageError;

            customDialogError.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
            customDialogError.Show();
        }



    }
}
