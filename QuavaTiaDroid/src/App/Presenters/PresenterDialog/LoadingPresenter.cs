/*
 * Shows and hides a full-screen, non-cancelable loading dialog. The dialog is kept in
 * AndroidDataManager.LoadingCustomDialog, so CloseDialogo can dismiss it without a reference.
 */
using Android.App;
using Common_Android.CrossSectionalComponents.CrossComponents;

namespace QuavaTia.Droid.App.Presenters.PresenterDialog
{
    public class LoadingPresenter
    {
        public static void ViewDialogo(Activity activity, Dialog customDialog)
        {
            // The customDialog argument is reassigned locally, so the caller's variable is
            // unchanged. Only the AndroidDataManager slot holds the new dialog.
            customDialog = new Dialog(activity, Resource.Style.SplashScreen);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.loading_dialog);
            customDialog.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
            customDialog.Show();
            AndroidDataManager.LoadingCustomDialog = customDialog;
        }

        public static void CloseDialogo()
        {
            // The slot is cleared after Dismiss, so a repeated call does nothing.
            if (AndroidDataManager.LoadingCustomDialog != null)
            {
                AndroidDataManager.LoadingCustomDialog.Dismiss();
                AndroidDataManager.LoadingCustomDialog = null;
            }
        }
    }
}
