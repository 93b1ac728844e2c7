/*
 * Payment tab of the private home. It finds three menu rows, gives each a tap label and a
 * presenter handler, and the presenter calls back the matching Navigate method. Back in the title
 * bar goes through the presenter to DoBack. Destroying the fragment destroys the presenter, so
 * late taps do nothing.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS;
using QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment
{
    /// <summary>
    /// Payment tab of the private home: pay documents, digital payment agreements and due-date
    /// extension (ATS). Back returns to the summary tab.
    /// </summary>
    public class PaymentFragment : HomeTabFragment, IPaymentView
    {
        public const string TAG = "PaymentFragment";

        private PaymentPresenter presenter;
        private RelativeLayout paymentRelativeLayout;
        private RelativeLayout digitalAgreementsRelativeLayout;
        private RelativeLayout atsRelativeLayout;

        protected override string ScreenName => "Pagos";

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_payment_view;
        }

        public override void FindViews(View view)
        {
            // Base views are found first. The three rows come from the view passed in, so they are
            // only valid for that inflated layout.
            base.FindViews(view);
            paymentRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.paymentRelativeLayout);
            digitalAgreementsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.digitalAgreementsRelativeLayout);
            atsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.atsRelativeLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter is created here, before the title bar and taps, because both take
            // presenter methods as handlers.
            presenter = new PaymentPresenter(this);
            SetTitleBar(Resource.String.menu_payment, presenter.OnClickedBackButton);
            SetFieldsEvents();
        }

        private void SetFieldsEvents()
        {
            // Each row gets a label and the presenter method to run on tap.
            SetTap(paymentRelativeLayout, "Pagar documentos", presenter.OnClickedPayDocuments);
            SetTap(digitalAgreementsRelativeLayout, "Convenios digitales", presenter.OnClickedDigitalAgreements);
            SetTap(atsRelativeLayout, "Ampliación de fecha de pago", presenter.OnClickedAts);
        }

        public void NavigateToPayDocuments()
        {
            var intent = new Intent(Context, typeof(PaymentSelectionActivity));
            // The selection screen is told it was entered from this menu through the
            // PROCESS_ENGAGEMENT extra set to "menu".
            intent.PutExtra("PROCESS_ENGAGEMENT", "menu");
            StartActivity(intent);
        }

        public void NavigateToDigitalAgreements()
        {
            StartActivity(new Intent(Context, typeof(DigitalAgreementsActivity)));
        }

        public void NavigateToAts()
        {
            StartActivity(new Intent(Context, typeof(AtsActivity)));
        }

        public override void OnDestroy()
        {
            // The null-conditional covers a fragment destroyed before OnViewCreated created the
            // presenter.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
