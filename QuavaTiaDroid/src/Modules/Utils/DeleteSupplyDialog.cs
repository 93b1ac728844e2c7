/*
 * Confirmation dialog that carries one ListaSuministro and hands it back to
 * IDeleteDialogSupply.OnClickedDelete when delete is pressed. Cancel and delete both dismiss the
 * dialog, which is built in the constructor.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Data.models.Home;

namespace QuavaTia.Droid.Modules.Utils
{
	public class DeleteSupplyDialog
	{
		Android.App.Dialog dialog;
		private IDeleteDialogSupply view;
		private ListaSuministro listaSuministro;
		public DeleteSupplyDialog(IDeleteDialogSupply view, Context context, ListaSuministro listaSuministro)
		{
			this.view = view;
			OnCreateDialog(context);
			// Assigned after OnCreateDialog, which still works because the delete handler reads
			// the field at click time, not when it is attached.
			this.listaSuministro = listaSuministro;
		}

		public void ShowDeleteDialog()
		{
			this.dialog.Show();
		}

		public interface IDeleteDialogSupply
		{
			void OnClickedDelete(ListaSuministro listaSuministro);
		}
		private void OnCreateDialog(Context context)
		{

			dialog = new Android.App.Dialog(context, Resource.Style.ThemeOverlay_AppCompat_Dialog);
			dialog.SetCancelable(false);
			dialog.SetContentView(Resource.Layout.delete_supply_dialog);
			Button deleteButton = dialog.FindViewById<Button>(Resource.Id.borrarButton);
			Button cancelButton = dialog.FindViewById<Button>(Resource.Id.cancelButton);


			cancelButton.Click += delegate
			{
				dialog.Dismiss();
			};
            deleteButton.Click += delegate
            {
                // Dismiss comes before the callback, so the listener acts with the dialog closed;
                // with a null listener the dialog only closes.
                dialog.Dismiss();
                view?.OnClickedDelete(listaSuministro);
            };
            dialog.Window.SetStatusBarColor(Color.Transparent);
		}
	}
}
