/*
 * Shows the meter serial number and billing cycle supplied by the hosting MeterReadingActivity. On
 * confirm it logs an analytics tap and tells the pages view given to its constructor to advance.
 * The texts are filled only when the host is a MeterReadingActivity; otherwise the views keep
 * their layout text.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.One
{
    /// <summary>
    /// Step one: the user checks that the meter in front of them has the serial number of the
    /// task before taking the photos.
    /// </summary>
    public class MeterReadingPageOneFragment : BaseFragment
    {
        /// <summary>
        /// Advancing goes through this constructor-supplied view, not through the host activity.
        /// </summary>
        private readonly IMeterReadingPagesView pagesView;

        private TextView meterSerialNumberTextView;
        private TextView billingCycleTextView;
        private Button confirmButton;

        public MeterReadingPageOneFragment(IMeterReadingPagesView pagesView)
        {
            this.pagesView = pagesView;
        }

        public override int ProvideLayoutId() => Resource.Layout.fragment_meter_reading_page_one;

        public override void FindViews(View view)
        {
            meterSerialNumberTextView = view.FindViewById<TextView>(Resource.Id.meterSerialNumberTextView);
            billingCycleTextView = view.FindViewById<TextView>(Resource.Id.billingCycleTextView);
            confirmButton = view.FindViewById<Button>(Resource.Id.confirmButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Under any other host both texts are left as the layout sets them, and confirming
            // still advances.
            if (Activity is MeterReadingActivity meterReadingActivity)
            {
                meterSerialNumberTextView.Text = meterReadingActivity.GetMeterSerialNumber();
                billingCycleTextView.Text = meterReadingActivity.GetbillingCycle();
            }
            confirmButton.Click += (sender, e) =>
            {
                SendAnalyticsEvent("Lectura", "Tap", "Confirmar medidor");
                // Nothing is checked here; a tap is taken as the user confirming that the serial
                // number matches.
                pagesView.GoToNextStep();
            };
        }
    }
}
