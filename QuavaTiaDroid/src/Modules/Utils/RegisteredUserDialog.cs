/*
 * DialogFragment that builds its dialog from registered_user_dialog each time OnCreateDialog runs
 * and wires two buttons. Cancel dismisses it. Update password only calls the IRegisteredUserView
 * listener and leaves the dialog open.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.Utils
{
    public class RegisteredUserDialog : BaseDialog
    {
        public const string TAG = nameof(RegisteredUserDialog);
        private IRegisteredUserView listener;
        private Button cancelButton;
        private Button updatePasswordButton;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.registered_user_dialog;
        }

        /// <summary>
        /// The listener may be null; the update password button then does nothing.
        /// </summary>
        public RegisteredUserDialog(IRegisteredUserView listener)
        {
            this.listener = listener;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {

            // A new Dialog is built on each call, so the button fields always point at the current
            // dialog's views.
            Dialog dialog = new Dialog(RequireContext(), Resource.Style.ThemeOverlay_AppCompat_Dialog);
            dialog.SetContentView(ProvideLayoutId());
            dialog.SetCancelable(false);
            cancelButton = dialog.FindViewById<Button>(Resource.Id.cancelButton);
            updatePasswordButton = dialog.FindViewById<Button>(Resource.Id.updatePasswordButton);
            cancelButton.Click += delegate
            {
                dialog.Dismiss();
            };
            updatePasswordButton.Click += delegate
            {
                // The dialog is not dismissed here; the listener decides what happens next.
                listener?.OnUpdatePasswordClicked();
            };
            dialog.Window.SetStatusBarColor(Color.Transparent);
            return dialog;
        }

        public interface IRegisteredUserView
        {
            void OnUpdatePasswordClicked();
        }
    }
}
