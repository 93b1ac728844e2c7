/*
 * Confirmation dialog for deleting a notification. It is built in the constructor from
 * delete_notification_dialog and shown or hidden on request. Both buttons dismiss it, and only the
 * delete button then calls IDeleteNotificationView.OnDeleteClicked.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Exception = System.Exception;

namespace QuavaTia.Droid.Modules.Utils
{
	public class DeleteNotifiationDialog
	{
		Android.App.Dialog dialog;
		private IDeleteNotificationView view;
		public DeleteNotifiationDialog(IDeleteNotificationView view, Context context)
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
		public interface IDeleteNotificationView
		{
			void OnDeleteClicked();
		}
		private void OnCreateDialog(Context context)
		{

			dialog = new Android.App.Dialog(context, Resource.Style.ThemeOverlay_AppCompat_Dialog);
			dialog.SetCancelable(false);
			dialog.SetContentView(Resource.Layout.delete_notification_dialog);
			Button cancelButton = dialog.FindViewById<Button>(Resource.Id.cancelButton);
			Button deleteButton = dialog.FindViewById<Button>(Resource.Id.deleteNotificationButton);


			cancelButton.Click += delegate
			{
                dialog.Dismiss();
            };
            deleteButton.Click += delegate
			{
                // Dismissing first means the dialog is already gone when the listener acts.
                dialog.Dismiss();
                // A null listener is tolerated; the dialog still closes.
                view?.OnDeleteClicked();
			};
			dialog.Window.SetStatusBarColor(Color.Transparent);
		}
	}
}
