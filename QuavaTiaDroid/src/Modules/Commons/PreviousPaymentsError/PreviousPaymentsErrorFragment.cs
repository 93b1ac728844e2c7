using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.Commons.PreviousPaymentsError
{
    /// <summary>
    /// The previous payments could not be loaded: retry (through the host's IRetryCallback) or go
    /// back to the summary.
    /// </summary>
    public class PreviousPaymentsErrorFragment : BaseFragment, IPreviousPaymentsErrorFragmentView
    {
        private Button retryButton;
        private Button backToResumeButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_error_previous_payments;

        public override void FindViews(View view)
        {
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
            backToResumeButton = view.FindViewById<Button>(Resource.Id.backToResumeBtn);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            retryButton.Click += (sender, e) => Retry();
            backToResumeButton.Click += (sender, e) => NavigateToResume();
        }

        /// <summary>
        /// A host activity without IRetryCallback gets nothing; the tap is dropped.
        /// </summary>
        public void Retry()
        {
            (Activity as IRetryCallback)?.Retry();
        }

        public void NavigateToResume()
        {
            var intent = new Intent(Context, typeof(HomeActivity));
            // With ClearTop, the activities above an existing HomeActivity in the task are closed
            // instead of adding a second copy on top.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            // The host is closed too, so back does not return to this error.
            Activity.Finish();
        }
    }
}
