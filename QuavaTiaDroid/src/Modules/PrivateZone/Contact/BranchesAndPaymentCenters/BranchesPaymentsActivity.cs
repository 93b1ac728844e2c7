/*
 * Sets its layout and puts the branches map fragment into branches_payment_container, adding it
 * only once. OnResume reports the screen view every time the activity returns to the front.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters.Map;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters
{
    /// <summary>
    /// Hosts the branches and payment points map, which brings its own toolbar. Portrait only.
    /// </summary>
    [Activity(Label = "BranchesPaymentsActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class BranchesPaymentsActivity : BaseActivity, IBranchesPaymentsView
    {
        public override int ProvideLayoutId() => Resource.Layout.activity_branches_and_payments;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            ShowMapView();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Puntos de atención y pago");
        }

        public void ShowMapView()
        {
            // After the activity is recreated, the fragment manager restores the fragment under
            // its tag. Without this check a second map fragment would be stacked on the first.
            if (SupportFragmentManager.FindFragmentByTag(nameof(BranchesPaymentMapFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            // The tag is the name the check above looks up, so both calls must keep using the same
            // one.
            transaction.Add(Resource.Id.branches_payment_container, new BranchesPaymentMapFragment(), nameof(BranchesPaymentMapFragment));
            transaction.Commit();
        }
    }
}
