/*
 * Empty-result page of the case-status screen. Its only button asks the hosting activity, through
 * ICasesStatusActivityView, to return to the summary. Under any other host the tap does nothing.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.NoCasesFound
{
    /// <summary>
    /// The user has no requests; the button returns to the summary.
    /// </summary>
    public class NoCasesFoundFragment : BaseFragment, INoCasesFragmentView
    {
        private Button resumeButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_no_cases_found;

        public override void FindViews(View view)
        {
            resumeButton = view.FindViewById<Button>(Resource.Id.state_no_cases_resume_button);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The tap is forwarded to the host. CasesStatusActivity answers by opening
            // HomeActivity and finishing itself.
            resumeButton.Click += (sender, e) => NavigateToResume();
        }

        public void NavigateToResume()
        {
            (Activity as ICasesStatusActivityView)?.NavigateToResume();
        }
    }
}
