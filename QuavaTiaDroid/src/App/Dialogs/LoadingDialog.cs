using Android.App;

namespace QuavaTia.Droid.App.Dialogs
{
    /// <summary>
    /// One loading dialog for the whole app, opened and closed by static calls. It is the
    /// Modules.Utils loading dialog underneath; showing it again closes the previous one first, so
    /// a single close always clears the screen.
    /// </summary>
    public class LoadingDialog
    {
        private static Modules.Utils.LoadingDialog loadingDialog;

        public static void ViewDialogoLoading(Activity activity)
        {
            loadingDialog?.OnDestroy();
            loadingDialog = new Modules.Utils.LoadingDialog(activity);
            loadingDialog.ShowDialog();
        }

        /// <summary>
        /// Safe to call when nothing is shown.
        /// </summary>
        public static void CloseDialogoLoading()
        {
            loadingDialog?.OnDestroy();
            loadingDialog = null;
        }
    }
}
