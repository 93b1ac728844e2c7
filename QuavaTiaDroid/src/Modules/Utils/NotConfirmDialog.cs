/*
 * Single-button, non-cancelable dialog built in the constructor; accept notifies IAcceptSupplyView
 * and then dismisses.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace QuavaTia.Droid.Modules.Utils
{
	public class NotConfirmDialog
	{
		Android.App.Dialog dialog;
		private IAcceptSupplyView view;
		public NotConfirmDialog(IAcceptSupplyView view, Context context)
		{
			this.view = view;
			OnCreateDialog(context);
		}

		public void ShowDialog()
		{
			this.dialog.Show();
		}

		public void HideDialog()
		{
			this.dialog.Hide();
		}
		public interface IAcceptSupplyView
		{
			void OnAcceptClicked();
		}
		private void OnCreateDialog(Context context)
		{

			dialog = new Android.App.Dialog(context, Resource.Style.ThemeOverlay_AppCompat_Dialog);
			dialog.SetCancelable(false);
			dialog.SetContentView(Resource.Layout.not_confirm_dialog);
			Button acceptButton = dialog.FindViewById<Button>(Resource.Id.acceptButton);


			acceptButton.Click += delegate
			{
				// The listener runs before Dismiss, so it sees the dialog still showing; with a
				// null listener the button only dismisses.
				view?.OnAcceptClicked();
                dialog.Dismiss();
            };
			dialog.Window.SetStatusBarColor(Color.Transparent);
		}
	}
}
