/*
 * Two small modal dialogs built on Android's Dialog with the ThemeDialog style. GenericDialog
 * shows a message with one accept button. AppSettingsDialog shows a message with cancel and agree
 * buttons that report the choice to an IAppSettingsView. Each builds its dialog once in the
 * constructor, so ShowDialog and HideDialog can be called repeatedly on the same instance. Both
 * are non-cancelable, so Back or an outside tap will not close them; only their buttons do.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace QuavaTia.Droid.Modules.Utils
{
    public class GenericDialog
    {

        private Dialog dialog;
        
        private TextView messageTextView;

        public GenericDialog(Context context, string message)
        {
            OnCreateDialog(context, message);
        }
        public void ShowDialog()
        {
            dialog.Show();
        }
        public void HideDialog()
        {
            // Hide keeps the window, so a later ShowDialog shows it again. The accept button, by
            // contrast, dismisses it.
            dialog.Hide();
        }

        /// <summary>
        /// Changes the text in place, so one instance can be reused for different messages, even
        /// while it is showing.
        /// </summary>
        public void SetMessage(string message)
        {
            messageTextView.Text = message;
        }

        private void OnCreateDialog(Context context, string message)
        {
            dialog = new Dialog(context, Resource.Style.ThemeDialog);
            dialog.SetCancelable(false);
            dialog.SetContentView(Resource.Layout.dialog_generic);
            messageTextView = dialog.FindViewById<TextView>(Resource.Id.dialog_generic_textview_message);
            Button buttonAccept = dialog.FindViewById<Button>(Resource.Id.dialog_generic_btn_accept);
            messageTextView.Text = message;

            buttonAccept.Click += (a, b) => 
            {
                dialog.Dismiss();
            };

            dialog.Window.SetStatusBarColor(Color.Transparent);
        }
    }

    public class AppSettingsDialog
    {
        private Dialog dialog;

        private IAppSettingsView view;

        public AppSettingsDialog(IAppSettingsView view, string message, Context context)
        {
            this.view = view;
            OnCreateDialog(context, message);
        }

        public void ShowDialog()
        {
            dialog.Show();
        }

        public void HideDialog()
        {
            dialog.Hide();
        }

        private void OnCreateDialog(Context context, string message)
        {
            dialog = new Dialog(context, Resource.Style.ThemeDialog);
            dialog.SetCancelable(false);
            dialog.SetContentView(Resource.Layout.dialog_app_settings);
            // Same text-view id as GenericDialog, but looked up in the app-settings layout.
            TextView textView = dialog.FindViewById<TextView>(Resource.Id.dialog_generic_textview_message);
            textView.Text = message;
            Button buttonCancel = dialog.FindViewById<Button>(Resource.Id.dialog_generic_btn_cancel);
            Button buttonAgree = dialog.FindViewById<Button>(Resource.Id.dialog_generic_btn_accept);

            buttonCancel.Click += (a, b) =>
            {
                // The callback runs before the dialog hides. If view is null, the callback is
                // skipped and the dialog still hides.
                view?.OnAppSettingsCancelClicked();
                HideDialog();
            };

            buttonAgree.Click += (a, b) =>
            {
                view?.OnAppSettingsAgreeClicked();
                HideDialog();
            };

            dialog.Window.SetStatusBarColor(Color.Transparent);
        }

        public interface IAppSettingsView
        {
            void OnAppSettingsAgreeClicked();

            void OnAppSettingsCancelClicked();
        }
    }
}
