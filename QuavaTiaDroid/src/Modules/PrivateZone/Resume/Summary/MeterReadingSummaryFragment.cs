/*
 * Shows the final screen of the meter-reading flow inside MeterReadingActivity. It reads the
 * task's billing cycle from the host to choose its title texts. Its resume button goes through a
 * summary presenter, and NavigateToResume forwards to the host, which returns to the home screen.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Summary;


namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Summary
{
    public class MeterReadingSummaryFragment : BaseFragment, IMeterReadingSummaryView
    {

        public const string TAG = "MeterReadingSummaryFragment";

        Button resumeButton;
        MeterReadingSummaryPresenter presenter;
        TextView titleTextView;

        string billingCycle;
        TextView subTitleTextView;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_meter_summary;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter is created before the click handler that uses it is attached.
            presenter = new MeterReadingSummaryPresenter(this);
            SetFieldEvents();

            // The host must be MeterReadingActivity. The billing cycle comes from the task extras
            // the host parsed in its OnCreate.
            MeterReadingActivity activity = (Activity as MeterReadingActivity);
           
            billingCycle = activity.GetbillingCycle();
            ValidateBillingCycle();
            
        }

        void SetFieldEvents()
        {
            resumeButton.Click += (a, b) => {
                presenter.OnResumeClicked();
            };
        }

        public void NavigateToResume()
        {
            (Activity as MeterReadingActivity).NavigateToResume();
        }

        public override void OnDestroy()
        {
            // The presenter is set in OnViewCreated, so this expects that method to have run.
            presenter.OnDestroy();
            base.OnDestroy();
        }

        public override void FindViews(View view)
        {
            resumeButton = view.FindViewById<Button>(Resource.Id.resumeButton);
            titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            subTitleTextView = view.FindViewById<TextView>(Resource.Id.subTitleTextView);
        }

        void ValidateBillingCycle()
        {
            // "0" selects the photo title and shows the subtitle, and "1" sets only the other
            // title. Any other value, including null, leaves the layout texts unchanged.
            if (billingCycle == "0")
            {
                titleTextView.Text = Resources.GetString(Resource.String.txt_meterreading_summarytitlephoto);
                subTitleTextView.Visibility = ViewStates.Visible;
                subTitleTextView.Text = (Resources.GetString(Resource.String.txt_meterreading_summarysubtitlephoto));
            }
            else if (billingCycle == "1")
            {
                titleTextView.Text = Resources.GetString(Resource.String.txt_meterreading_summarytitle);
            }
            
        }
    }
}
