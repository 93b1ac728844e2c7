using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.Commons.GeneralError
{
    /// <summary>
    /// "Service not available" state shown inside a screen. Retry is passed to the host activity
    /// through IRetryCallback.
    /// </summary>
    public class GeneralErrorFragment : BaseFragment, IGeneralErrorFragmentView
    {
        private Button retryButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_error_general;

        public override void FindViews(View view)
        {
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            retryButton.Click += (sender, e) => Retry();
        }

        public void Retry()
        {
            (Activity as IRetryCallback)?.Retry();
        }
    }
}
