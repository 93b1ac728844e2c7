/*
 * Holds one non-cancelable Dialog in a field: a loading indicator built in the constructor, which
 * ShowGenericError can swap for an error dialog. ShowDialog and HideDialog check IsShowing, so
 * repeated calls never show or dismiss twice. Both become no-ops once OnDestroy clears the field.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics;

namespace QuavaTia.Droid.Modules.Utils
{
    public class LoadingDialog
    {

        private Dialog dialog;

        public LoadingDialog(Context context)
        {
            OnCreateDialog(context);
        }

        public void ShowDialog()
        {
            if (dialog != null && !dialog.IsShowing)
            {
                dialog?.Show();
            }

        }
        public void HideDialog()
        {
            if (dialog != null && dialog.IsShowing)
            {
                dialog?.Dismiss();
            }
        }

        public void OnCreateDialog(Context context)
        {
            dialog = new Dialog(context, Resource.Style.ThemeDialog);
            dialog.SetCancelable(false);
            dialog.SetContentView(Resource.Layout.dialog_loading);
            dialog.Window.SetStatusBarColor(Color.Transparent);
        }
        /// <summary>
        /// Dismisses the current dialog and replaces the field with an error dialog whose text
        /// comes from error_unexpected. From then on, ShowDialog and HideDialog act on this error
        /// dialog, not the loading one.
        /// </summary>
        public void ShowGenericError(Context context) 
        {
            dialog?.Dismiss();
            dialog = new Dialog(context, Resource.Style.ThemeDialogNoMargins);
            dialog.SetCancelable(false);
            dialog.SetContentView(Resource.Layout.dialog_error_generic);
            Button buttonReplay = dialog.FindViewById<Button>(Resource.Id.btn_error);
            TextView textMessage = dialog.FindViewById<TextView>(Resource.Id.textview_error_message);
            textMessage.Text = context.Resources.GetString(Resource.String.error_unexpected);
                  
            
            buttonReplay.Click += (a, b) => 
            {
                // Tapping this button only dismisses the dialog; no other action is attached.
                dialog.Dismiss();
            };
            buttonReplay.SetTextColor(context.Resources.GetColor(Resource.Color.blue));

            dialog.Window.SetStatusBarColor(Color.Transparent);
            dialog.Show();
        }

        /// <summary>
        /// Call this from the owner's teardown. Afterwards, ShowDialog and HideDialog do nothing
        /// until OnCreateDialog or ShowGenericError sets a new dialog.
        /// </summary>
        public void OnDestroy()
        {
            dialog?.Dismiss();
            dialog = null;
        }
    }
}
