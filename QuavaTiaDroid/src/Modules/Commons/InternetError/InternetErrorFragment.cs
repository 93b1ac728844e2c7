using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.Commons.InternetError
{
    /// <summary>
    /// "No internet" state shown inside a screen. Retry is passed to the host activity through
    /// IRetryCallback.
    /// </summary>
    public class InternetErrorFragment : BaseFragment, IInternetErrorFragmentView
    {
        private InternetErrorPresenter presenter;
        private Button retryButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_error_internet;

        public override void FindViews(View view)
        {
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Created here, so OnDestroy finds it null when the view was never made.
            presenter = new InternetErrorPresenter(this);
            retryButton.Click += (sender, e) => presenter.OnRetryButtonClicked();
        }

        /// <summary>
        /// A host activity without IRetryCallback gets nothing; the tap is dropped.
        /// </summary>
        public void Retry()
        {
            (Activity as IRetryCallback)?.Retry();
        }

        public override void OnDestroy()
        {
            // Null when OnViewCreated never ran.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
