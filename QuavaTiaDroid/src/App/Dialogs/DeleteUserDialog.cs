/*
 * Shows a non-cancelable confirmation dialog for deleting the user, over whatever activity is
 * passed in. ViewDialog builds it from the dialog_delete_user layout and keeps it in a static
 * field. Cancel dismisses it, and Delete calls EditProfilePresenter.ClickBtnDeleteUser with the
 * calling activity; this code does not dismiss the dialog on delete. When the class is started as
 * an activity, it only shows the same layout.
 */
#region Namespaces
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.Core.Content;
using QuavaTia.Droid.App.Profile;
using QuavaTia.Droid.Modules.Core;
using Console = System.Console;
#endregion

namespace QuavaTia.Droid.App.Dialogs
{
    [Activity(Label = "DeleteUserDialog")]
    public class DeleteUserDialog : BaseActivity
    {
        #region Variables declaration
        /// <summary>
        /// Shared by all callers, and each ViewDialog call replaces it, so the cancel handler
        /// dismisses the most recently shown dialog.
        /// </summary>
        private static Dialog customDialog;

        #endregion

        #region LifeCycle Methods
        #region Visual methods
        public override int ProvideLayoutId() => Resource.Layout.dialog_delete_user;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(ProvideLayoutId());
        }
        #endregion

        public static void ViewDialog(Activity activity)
        {
            customDialog = new Dialog(activity, Resource.Style.ACDialogCustomStyle);
            // Back presses and outside taps do not close it, so Cancel is the only way this code
            // dismisses it.
            customDialog.SetCancelable(false);
            customDialog.SetContentView(Resource.Layout.dialog_delete_user);

            var btnCancel = customDialog.FindViewById<Button>(Resource.Id.btnCancel);
            var btnDeleteUser = customDialog.FindViewById<Button>(Resource.Id.btnDeleteUser);
            btnCancel.SetTextColor(activity.Resources.GetColor(Resource.Color.btn_ar_background));
            btnDeleteUser.SetTextColor(activity.Resources.GetColor(Resource.Color.btn_ar_background));

            btnCancel.Click += (a, b) => {
                customDialog.Dismiss();
            };

            // Passes the activity given to ViewDialog, not this class, to the presenter.
            btnDeleteUser.Click += async (a, b) => {
                await EditProfilePresenter.Intance.ClickBtnDeleteUser(activity);
            };

            customDialog.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
            customDialog.Show();
        }
        #endregion
    }
}
