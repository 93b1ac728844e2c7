/*
 * Hosts the two-step meter-reading pager and keeps its page, step label and progress bar in step.
 * Swipes are swallowed by the touch listener, so pages change only through SetCurrentStep, which
 * the child pages can call through the IMeterReadingPagesView they receive from the adapter.
 * Navigation beyond the steps is handed to the hosting MeterReadingActivity.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Adapter;
using System;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages
{
    public class MeterReadingPagesFragment : BaseFragment, IMeterReadingPagesView, View.IOnTouchListener
    {
        private StepAdapterViewPager adapter;
        private TextView stepTextView;
        private ProgressBar stepProgressBar;
        private ViewPager stepViewPager;
        public const string TAG = "MeterReadingPagesFragment";

        public override int ProvideLayoutId() => Resource.Layout.app_self_reading_steps_fragment;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Sets the label and progress to step one before the adapter exists; LoadAdapter then
            // attaches the pages and forces page 0.
            SetCurrentStep(1);
            LoadAdapter();
        }

        public override void FindViews(View view)
        {
            stepViewPager = view.FindViewById<ViewPager>(Resource.Id.stepViewPager);
            stepTextView = view.FindViewById<TextView>(Resource.Id.stepTextView);
            stepProgressBar = view.FindViewById<ProgressBar>(Resource.Id.stepProgressBar);
        }

        private void LoadAdapter()
        {
            string[] titles = new string[]
            {
                "step1",
                "step2"
            };

            // The child fragment manager is used because the pages are nested inside this
            // fragment.
            adapter = new StepAdapterViewPager(ChildFragmentManager, titles, this);
            stepViewPager.SetOnTouchListener(this);
            stepViewPager.Adapter = adapter;
            stepViewPager.CurrentItem = 0;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Returning true consumes every touch, so the ViewPager never sees drags and the user
            // cannot swipe between steps.
            return true;
        }

        /// <summary>
        /// Step is 1-based: step 2 selects page index 1 with animation, formats the label with 2
        /// and sets the progress to 2.
        /// </summary>
        public void SetCurrentStep(int step)
        {
            stepViewPager.SetCurrentItem(step - 1, true);

            stepTextView.Text = GetString(Resource.String.self_reading_step, step);
            stepProgressBar.Progress = step;
        }

        public void GoToNextStep()
        {
            // Always moves to step 2, whatever the current page.
            SetCurrentStep(2);
        }

        public void GoToFirstStep()
        {
            SetCurrentStep(1);
        }

        public void GoToSummary()
        {
            (Activity as MeterReadingActivity).ShowSumaryView();
        }

        public void GoBack()
        {
            // Page 0 leaves the steps for the meter carousel and page 1 returns to step one; any
            // other index hands control back to the activity.
            if (stepViewPager.CurrentItem == 0)
            {
                (Activity as MeterReadingActivity).ShowMeterCarouselView();
            }
            else if (stepViewPager.CurrentItem == 1)
            {
                SetCurrentStep(1);
            }
            else
            {
                (Activity as MeterReadingActivity).GoBackFromSteps();
            }
        }
    }
}
