/*
 * Shows an error screen inside MeterReadingActivity whose retry button calls RestartActivity on
 * the host. That relaunches the activity with the same task and token, so the reading flow starts
 * over from the carousel.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Summary
{
    public class MeterReadingOutRangeErrorFragment : BaseFragment
    {

        /// <summary>
        /// Tag that ShowOutRangeView uses to find this fragment again.
        /// </summary>
        public const string TAG = "OutRangeErrorFragment";

        Button retryButton;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_meter_reading_outrange_error;
        }

        public override void FindViews(View view)
        {
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Assumes MeterReadingActivity is the host. With any other host the cast yields null
            // and the call throws.
            retryButton.Click += (a, b) =>
            {
                (Activity as MeterReadingActivity).RestartActivity();
            };
        }

    }
}
