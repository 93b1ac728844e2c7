/*
 * Builds a fixed screen with a title, a back link and one button, all set up in OnCreate once the
 * layout is in place. OnResume reports the screen view each time the activity comes to the front.
 * The button first records its tap and then starts the branches and payment points screen, and the
 * back link simply finishes this one.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.AnotherWayOfPay
{
    /// <summary>
    /// Other ways to pay a bill besides the app: the channels are listed in the layout, and the
    /// button opens the map of branches and payment points. Portrait only.
    /// </summary>
    [Activity(Label = "AnotherWayOfPayActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AnotherWayOfPayActivity : BaseActivity
    {
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private Button paymentPointsButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_other_payment_methods;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before the FindViewById calls; on an empty window they would
            // return null and the property sets below would throw.
            SetContentView(ProvideLayoutId());
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            paymentPointsButton = FindViewById<Button>(Resource.Id.paymentPointsButton);

            titleTextView.Text = GetString(Resource.String.fragment_contact_other_pay);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => OnBackPressed();
            paymentPointsButton.Click += (sender, e) =>
            {
                // The tap event uses the same screen name as the view reported in OnResume, and it
                // is sent before the next screen starts.
                SendAnalyticsEvent("Otros medios de pago", "Tap", "Ver puntos de pago");
                StartActivity(new Intent(this, typeof(BranchesPaymentsActivity)));
            };
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sent on every resume, not only on creation, so coming back from the map screen
            // counts as another view of this screen.
            SendAnalyticsScreen(this, "Otros medios de pago");
        }
    }
}
