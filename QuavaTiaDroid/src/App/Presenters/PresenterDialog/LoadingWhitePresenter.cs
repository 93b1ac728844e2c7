/*
 * Shows and hides a white, non-cancelable loading dialog with a white status bar. The dialog is
 * stored in AndroidDataManager.LoadingWhiteCustomDialog, separate from the other loading dialog,
 * and CloseDialogo dismisses it and clears that slot.
 */
using Android.App;
using Common_Android.CrossSectionalComponents.CrossComponents;
namespace QuavaTia.Droid.App.Presenters.PresenterDialog
{
    public class LoadingWhitePresenter
    {
        public static void ViewDialogo(Activity activity, Dialog customDialog)
        {
            // Reassigning the customDialog argument leaves the caller's variable unchanged. The
            // shared slot is the only stored reference used for closing.
            customDialog = new Dialog(activity, Resource.Style.SplashScreenWhite);
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.loading_white_dialog);
            customDialog.Window.SetStatusBarColor(activity.Resources.GetColor(Resource.Color.whiteNormal));
            customDialog.Show();
            AndroidDataManager.LoadingWhiteCustomDialog = customDialog;
        }

        public static void CloseDialogo()
        {
            if (AndroidDataManager.LoadingWhiteCustomDialog != null)
            {
                AndroidDataManager.LoadingWhiteCustomDialog.Dismiss();
                AndroidDataManager.LoadingWhiteCustomDialog = null;
            }
        }
    }
}
