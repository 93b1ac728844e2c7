/*
 * Shows modal message dialogs with a single button that closes them. Each static helper builds a
 * new Android Dialog with a translucent theme and a message layout, fills in the message and
 * sometimes a title or button label, and wires the button to dismiss that same dialog. It then
 * colors the button text and shows the dialog. Every helper stores its dialog in the one shared
 * static field. Only the three-argument ViewDialog closes the stored dialog before replacing it,
 * and only that dialog can be cancelled with back or an outside touch. The activity itself only
 * loads the message layout when it is created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;


namespace Common_Android.CrossSectionalComponents.CrossViewControllers
{
    /// <summary>
    /// The activity handles screen size and orientation changes itself, so Android does not
    /// recreate it when they happen.
    /// </summary>
    [Activity(Theme = "@style/ThemeNoActionBarApp", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = (Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation))]
    public class MessageActionDismissDialog : Activity   
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This is the same layout most helpers inflate into their dialogs.
            SetContentView(Resource.Layout.dialog_message_actiondismiss);
        }
        /// <summary>
        /// The switch in the three-argument ViewDialog matches these same strings. Passing
        /// TYPE_CANCEL or TYPE_OK picks a button label, and any other value keeps the layout's own
        /// label.
        /// </summary>
        public static string TYPE_CANCEL = "CANCEL";
        public static string TYPE_OK = "OK";
        /// <summary>
        /// One dialog slot shared by every method. Each call overwrites it, and each button
        /// dismisses the dialog it was created with.
        /// </summary>
        private static Android.App.Dialog customDialog = null;

        public static void ViewDialog(Activity activity, string message)
        {
            // The dialog belongs to the given activity. The dialog already in the shared field is
            // not dismissed here, so an earlier dialog stays on screen beneath the new one.
            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucent);
            // Back presses and outside touches do not close this dialog. Only the button does.
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.dialog_message_actiondismiss);
            Button OKbtn = customDialog.FindViewById<Button>(Resource.Id.btnAcceptActionDismiss);
            TextView txtMessage = customDialog.FindViewById<TextView>(Resource.Id.lblMessageActionDismiss);
            txtMessage.Text = message;
            // The click handler uses this local copy, so it dismisses this dialog even if a later
            // call reassigns customDialog.
            Dialog dialog = customDialog;
            OKbtn.Click += delegate
            {
                dialog.Dismiss();
            };
            OKbtn.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
            // The dialog window's status bar color is set to transparent before the dialog is
            // shown.
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }

        /// <summary>
        /// Works like ViewDialog, with an optional title and a fallback for a missing message.
        /// </summary>
        public static void ViewDialogTittle(Activity activity, string tittle, string message)
        {
            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucent);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.dialog_message_actiondismiss);
            Button OKbtn = customDialog.FindViewById<Button>(Resource.Id.btnAcceptActionDismiss);
            TextView txtTitle = customDialog.FindViewById<TextView>(Resource.Id.lblTitleActionDismiss);
            TextView txtMessage = customDialog.FindViewById<TextView>(Resource.Id.lblMessageActionDismiss);

            // A null or empty title leaves the title view with whatever visibility the layout
            // gives it.
            if (!string.IsNullOrEmpty(tittle))
            {
                txtTitle.Visibility = ViewStates.Visible;
                txtTitle.Text = tittle;
            }
            // Only null triggers the fixed default text. An empty string is shown as a blank
            // message.
            if (message == null)
            {
                message = "Estamos trabajando para mejorar tu experiencia digital, este sábado 04 de noviembre nuestra APP Lumora Hogar no estará disponible por mantenimiento. Te invitamos a volver a utilizarla a partir del domingo. Muchas gracias";
            }
            txtMessage.Text = message;

            Dialog dialog = customDialog;
            OKbtn.Click += delegate
            {
                dialog.Dismiss();
            };

            OKbtn.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }

        /// <summary>
        /// This shows a message like ViewDialog, but the button caption is replaced by button_text.
        /// </summary>
        public static void ViewDialogBRRIO(Activity activity, string message,string button_text)
        {
            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucent);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.dialog_message_actiondismiss);
            Button button = customDialog.FindViewById<Button>(Resource.Id.btnAcceptActionDismiss);
            TextView txtMessage = customDialog.FindViewById<TextView>(Resource.Id.lblMessageActionDismiss);
            button.Text = button_text;
            txtMessage.Text = message;

            Dialog dialog = customDialog;
            button.Click += delegate
            {
                dialog.Dismiss();
            };
            button.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }

        public static void ViewDialogBR(Activity activity, string message)
        {
            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucent);
            customDialog.SetCancelable(false);
            // This uses a different layout. That layout must still contain the
            // btnAcceptActionDismiss and lblMessageActionDismiss ids. Otherwise FindViewById
            // returns null and setting Text on it throws.
            customDialog.SetContentView(Resource.Layout.dialog_message_actiondismiss_br);
            Button OKbtn = customDialog.FindViewById<Button>(Resource.Id.btnAcceptActionDismiss);
            TextView txtMessage = customDialog.FindViewById<TextView>(Resource.Id.lblMessageActionDismiss);
            txtMessage.Text = message;

            Dialog dialog = customDialog;
            OKbtn.Click += delegate
            {
                dialog.Dismiss();
            };

            OKbtn.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }
        public static void ViewDialogSalesforceError(Activity activity, string message)
        {
            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucent);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.dialog_message_actiondismiss);
            Button OKbtn = customDialog.FindViewById<Button>(Resource.Id.btnAcceptActionDismiss);
            TextView txtMessage = customDialog.FindViewById<TextView>(Resource.Id.lblMessageActionDismiss);
            txtMessage.Text = message;
            // The button label is fixed here and is not taken from the layout or a resource.
            OKbtn.Text = "Aceitar";
            Dialog dialog = customDialog;
            OKbtn.Click += delegate
            {
                dialog.Dismiss();
            };

            OKbtn.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
        }


        /// <summary>
        /// This is the only helper that first dismisses the dialog held in the shared field.
        /// Calling it repeatedly therefore replaces the last tracked dialog instead of stacking a
        /// new one on top.
        /// </summary>
        public static void ViewDialog(Activity activity, string message, string type)
        {
            if (customDialog != null)
            {
                customDialog.Dismiss();
            }

            customDialog = new Dialog(activity, Resource.Style.MyThemeTranslucent);
            // Unlike the other helpers, this dialog can also be closed with back or an outside
            // touch.
            customDialog.SetCancelable(true);
            customDialog.SetContentView(Resource.Layout.dialog_message_actiondismiss);
            Button btn = customDialog.FindViewById<Button>(Resource.Id.btnAcceptActionDismiss);
            TextView txtMessage = customDialog.FindViewById<TextView>(Resource.Id.lblMessageActionDismiss);
            txtMessage.Text = message;
            // Example: type "CANCEL" labels the button "Cancelar". Type "OK" labels it "Ok". Null
            // or any other value leaves the label unchanged.
            switch (type)
            {
                case "CANCEL":
                    btn.Text = "Cancelar";
                    break;
                case "OK":
                    btn.Text = "Ok";
                    break;
                default:
                    break;
            }
            Dialog dialog = customDialog;
            // The handler closes the dialog captured in the local variable, not whatever the
            // shared field holds when the click happens.
            btn.Click += delegate
            {
                dialog.Dismiss();
                dialog.Dismiss();
            };
            btn.SetTextColor(activity.Resources.GetColor(Resource.Color.colorPrimary));
            customDialog.Window.SetStatusBarColor(Color.Transparent);
            customDialog.Show();
      
            
        }
    }
}
