/*
 * Cancelable dialog built in the constructor from meter_reading_one_dialog with the
 * ThemeOverlay_AppCompat_Dialog_Alert_Stand_Alone style. It shows a back row and a title taken
 * from string resources. The back row or the back key closes it.
 */
using System;
using Android.Content;
using Android.Widget;

namespace QuavaTia.Droid.Modules.Utils
{
    public class MeterReadingMeasurerOneDialog
    {
        Android.App.Dialog dialog;
        LinearLayout backLinearLayout;
        TextView appBarTitle;
        public MeterReadingMeasurerOneDialog(Context context)
        {
            OnCreateDialog(context);
        }

        public void ShowMeterReadingOneDialog()
        {
            this.dialog.Show();
        }

        private void OnCreateDialog(Context context)
        {

            dialog = new Android.App.Dialog(context, Resource.Style.ThemeOverlay_AppCompat_Dialog_Alert_Stand_Alone);
            // Cancelable, so the back key dismisses it as well as the back row.
            dialog.SetCancelable(true);
            dialog.SetContentView(Resource.Layout.meter_reading_one_dialog);
            backLinearLayout = dialog.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            appBarTitle = dialog.FindViewById<TextView>(Resource.Id.appBarTitle);

            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
            // The title is read through the context's resources, so it follows the current locale.
            appBarTitle.Text = context.Resources.GetString(Resource.String.heart_of_reading_title);

            backLinearLayout.Click += delegate
            {
                dialog.Dismiss();
            };
        }
    }
}
