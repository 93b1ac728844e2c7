/*
 * Wraps a non-cancelable platform dialog that is built in the constructor, so Show and Hide can be
 * called right after construction. Cancel dismisses it. The close button only notifies the
 * ICloseSessionView and leaves dismissal to that listener.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace QuavaTia.Droid.Modules.Utils
{
	public class CloseSessionDialog
	{
		Android.App.Dialog dialog;
		private ICloseSessionView view;
		public CloseSessionDialog(ICloseSessionView view, Context context)
		{
			this.view = view;
			OnCreateDialog(context);
		}

		public void ShowCloseSessionDialog()
		{
			this.dialog.Show();
		}

		public void HideCloseSessionDialog()
		{
			this.dialog.Hide();
		}
		public interface ICloseSessionView
		{
			void OnClickedCloseSession();
		}
		private void OnCreateDialog(Context context)
		{

			dialog = new Android.App.Dialog(context, Resource.Style.ThemeOverlay_AppCompat_Dialog);
			// Not cancelable, so the back key does not close it and only the buttons do.
			dialog.SetCancelable(false);
			dialog.SetContentView(Resource.Layout.close_session_dialog);
			Button cancelButton = dialog.FindViewById<Button>(Resource.Id.cancelButton);
			Button closeSessionButton = dialog.FindViewById<Button>(Resource.Id.closeButton);


			cancelButton.Click += delegate
			{
                dialog.Dismiss();
            };
            closeSessionButton.Click += delegate
            {
                // The dialog stays open here; with a null listener this button does nothing.
                view?.OnClickedCloseSession();
            };
			dialog.Window.SetStatusBarColor(Color.Transparent);
		}
	}
}
