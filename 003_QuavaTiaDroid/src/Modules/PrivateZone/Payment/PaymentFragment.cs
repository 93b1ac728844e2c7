using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS;
using QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentSelection;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment
{
    /// <summary>
    /// Payment tab of the private home: pay documents, digital payment agreements and due-date
    /// extension (ATS). Back returns to the summary tab.
    /// </summary>
    public class PaymentFragment : BaseFragment, IPaymentView
    {
        public const string TAG = "PaymentFragment";

        private PaymentPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private RelativeLayout paymentRelativeLayout;
        private RelativeLayout digitalAgreementsRelativeLayout;
        private RelativeLayout atsRelativeLayout;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_payment_view;
        }

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            paymentRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.paymentRelativeLayout);
            digitalAgreementsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.digitalAgreementsRelativeLayout);
            atsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.atsRelativeLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new PaymentPresenter(this);
            titleTextView.Text = Resources.GetString(Resource.String.menu_payment);
            backLinearLayout.Visibility = ViewStates.Visible;
            SetFieldsEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(Activity, "Pagos");
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (a, b) => presenter.OnClickedBackButton();
            paymentRelativeLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Pagos", "Tap", "Pagar documentos");
                presenter.OnClickedPayDocuments();
            };
            digitalAgreementsRelativeLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Pagos", "Tap", "Convenios digitales");
                presenter.OnClickedDigitalAgreements();
            };
            atsRelativeLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Pagos", "Tap", "Ampliación de fecha de pago");
                presenter.OnClickedAts();
            };
        }

        public void NavigateToPayDocuments()
        {
            var intent = new Intent(Context, typeof(PaymentSelectionActivity));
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

        public void DoBack()
        {
            if (Activity is HomeActivity homeActivity)
                homeActivity.showConsumption();
        }

        public override void OnDestroy()
        {
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
