/*
 * Shown instead of the card detail when the principal supply has no card data. It offers one
 * button back to the summary. NavigateToResume starts HomeActivity with ClearTop and finishes the
 * activity that hosts this fragment.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace.CreditCardInfo
{
    /// <summary>
    /// The supply has no credit card; the button returns to the summary.
    /// </summary>
    public class NoCreditCardInfoFragment : BaseFragment, INoCreditCardInfoView
    {
        private Button backToResumeButton;

        public override int ProvideLayoutId() => Resource.Layout.fragment_credit_card_noinfo;

        public override void FindViews(View view)
        {
            backToResumeButton = view.FindViewById<Button>(Resource.Id.backToResumeBtn);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            backToResumeButton.Click += (sender, e) => NavigateToResume();
        }

        public void NavigateToResume()
        {
            var intent = new Intent(Context, typeof(HomeActivity));
            // ClearTop closes the activities above an existing HomeActivity in the task instead of
            // stacking another home screen on top.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Activity.Finish();
        }
    }
}
