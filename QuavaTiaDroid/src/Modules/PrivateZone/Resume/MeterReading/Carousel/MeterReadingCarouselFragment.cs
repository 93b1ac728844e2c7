/*
 * Keeps the start button disabled until the consent checkbox is checked, and follows each later
 * change of the box. Tapping start logs an analytics event and asks the hosting
 * MeterReadingActivity to show the reading steps. Under any other host the cast gives null and the
 * tap only logs the event.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Carousel
{
    /// <summary>
    /// First screen of the self-reading: how to photograph the meter. The start button is enabled
    /// once the user accepts that the photos and location are used for the reading.
    /// </summary>
    public class MeterReadingCarouselFragment : BaseFragment, IMeterReadingCarouselView
    {
        /// <summary>
        /// Tag under which this fragment can be registered and found.
        /// </summary>
        public const string TAG = "MeterReadingCarouselFragment";

        private CheckBox acceptCheckBox;
        private Button startButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_meter_reading_carousel;

        public override void FindViews(View view)
        {
            acceptCheckBox = view.FindViewById<CheckBox>(Resource.Id.meterReadingAcceptCheckBox);
            startButton = view.FindViewById<Button>(Resource.Id.meterReadingStartButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The button starts disabled. After this it is set only by the checkbox listener
            // below.
            DisableButton();
            acceptCheckBox.CheckedChange += (sender, e) =>
            {
                if (e.IsChecked)
                {
                    EnableButton();
                }
                else
                {
                    DisableButton();
                }
            };
            startButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Lectura", "Tap", "Comenzar");
                // The step view is opened by the host activity, not by this fragment.
                NavigateToMeterReading();
            };
        }

        /// <summary>
        /// With a host other than MeterReadingActivity the cast yields null and nothing happens.
        /// </summary>
        public void NavigateToMeterReading()
        {
            (Activity as MeterReadingActivity)?.ShowMeterReadingStepView();
        }

        public void EnableButton()
        {
            startButton.Enabled = true;
        }

        public void DisableButton()
        {
            startButton.Enabled = false;
        }
    }
}
