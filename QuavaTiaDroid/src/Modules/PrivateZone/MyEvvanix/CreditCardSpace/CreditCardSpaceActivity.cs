/*
 * Hosts DetailCreditCardSpaceFragment in fragment_credit_card and provides the toolbar, the back
 * action and the loading overlay through ICreditCardSpaceView. The fragment's presenter calls
 * ShowLoading and HideLoading around its request. The fragment can replace itself with the no-card
 * fragment in the same container. Back finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace
{
    /// <summary>
    /// Credit card (financing) space of the principal supply. The detail fragment loads and shows
    /// the card; this screen holds the toolbar and the loader. Portrait only.
    /// </summary>
    [Activity(Label = "CreditCardSpaceActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CreditCardSpaceActivity : BaseActivity, ICreditCardSpaceView
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        public override int ProvideLayoutId() => Resource.Layout.activity_credit_card_space;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);

            titleTextView.Text = GetString(Resource.String.credit_card_space_title_view);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => GoBack();

            // The tag lookup skips the add when the fragment manager has already restored a
            // fragment with this tag after recreation, so no second copy is added.
            if (SupportFragmentManager.FindFragmentByTag(nameof(DetailCreditCardSpaceFragment)) == null)
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Add(Resource.Id.fragment_credit_card, new DetailCreditCardSpaceFragment(), nameof(DetailCreditCardSpaceFragment));
                transaction.Commit();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The analytics screen event is sent on every resume.
            SendAnalyticsScreen(this, "Cupo de crédito");
        }

        public void ShowLoading()
        {
            // The detail presenter calls this while its card request runs and hides the overlay
            // again on every path after the response.
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void GoBack()
        {
            Finish();
        }
    }
}
