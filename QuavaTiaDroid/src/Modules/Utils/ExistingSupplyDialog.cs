/*
 * Non-cancelable dialog built in the constructor. The accept button closes it, while the cancel
 * button only forwards to IExistingSupplyView.OnCancelClicked.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace QuavaTia.Droid.Modules.Utils
{
	public class ExistingSupplyDialog
	{
		Android.App.Dialog dialog;
		private IExistingSupplyView view;
		public ExistingSupplyDialog(IExistingSupplyView view, Context context)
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
		public interface IExistingSupplyView
		{
			void OnCancelClicked();
		}
		private void OnCreateDialog(Context context)
		{

			dialog = new Android.App.Dialog(context, Resource.Style.ThemeOverlay_AppCompat_Dialog);
			dialog.SetCancelable(false);
			dialog.SetContentView(Resource.Layout.existing_supply_dialog);
			Button cancelButton = dialog.FindViewById<Button>(Resource.Id.cancelButton);
			Button acceptButton = dialog.FindViewById<Button>(Resource.Id.acceptButton);


			cancelButton.Click += delegate
			{
				// The dialog stays open here; the listener must call HideDialog if it should
				// close, and with a null listener this button does nothing.
				view?.OnCancelClicked();
			};
            acceptButton.Click += delegate
            {
                dialog.Dismiss();
            };
            dialog.Window.SetStatusBarColor(Color.Transparent);
		}
	}
}
