/*
 * DialogFragment that shows one message with an OK button, built fresh in OnCreateDialog from
 * info_dialog. The message comes from the constructor or SetMessage. It is copied into the text
 * view only when the dialog is created.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.Utils
{
    public class InfoDialog : BaseDialog
    {
        public const string TAG = nameof(InfoDialog);
        private TextView messageTextView;
        private string message;
        public override int ProvideLayoutId()
        {
            return Resource.Layout.info_dialog;
        }

        public InfoDialog(string message)
        {
            this.message = message; 
        }
        /// <summary>
        /// Takes effect only if called before the fragment creates its dialog; after that the shown
        /// text stays unchanged.
        /// </summary>
        public void SetMessage(string message)
        {
            this.message = message;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // RequireContext throws if the fragment is not attached, which holds here because the
            // framework calls this while showing the fragment.
            Dialog dialog = new Dialog(RequireContext(), Resource.Style.ThemeOverlay_AppCompat_Dialog);
            dialog.SetContentView(ProvideLayoutId());
            dialog.SetCancelable(false);
            messageTextView = dialog.FindViewById<TextView>(Resource.Id.messageTextView);
            Button okButton = dialog.FindViewById <Button>(Resource.Id.aceptarButton);
            // Reads the field at creation time, so the latest SetMessage value before showing
            // wins.
            messageTextView.Text = message;
            okButton.Click += delegate
            {
                dialog.Dismiss();
            };
            dialog.Window.SetStatusBarColor(Color.Transparent);
            return dialog;
        }
    }
}
