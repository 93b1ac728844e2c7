using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Contact.AnotherWayOfPay;
using QuavaTia.Droid.Modules.PrivateZone.Contact.BranchesAndPaymentCenters;
using QuavaTia.Droid.Modules.PrivateZone.Contact.ChatToAttention;
using QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm;
using QuavaTia.Droid.Modules.PrivateZone.Contact.ScheduleAppointment;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact
{
    /// <summary>
    /// Contact tab of the private home: a request about a supply, branches and payment points,
    /// other ways to pay, appointments and the chat. Back returns to the summary tab.
    /// </summary>
    public class ContactFragment : BaseFragment, IContactView
    {
        public const string TAG = "ContactFragment";

        private ContactPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout contactToEvvanixLinearLayout;
        private LinearLayout branchesAndPaymentLinearLayout;
        private LinearLayout anotherWayOfPayLinearLayout;
        private LinearLayout scheduleAppointmentLinearLayout;
        private LinearLayout chatToAtentionLinearLayout;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_contact_view;
        }

        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            contactToEvvanixLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.contactToEvvanixLinearLayout);
            branchesAndPaymentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.branchesAndPaymentLinearLayout);
            anotherWayOfPayLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.anotherWayOfPayLinearLayout);
            scheduleAppointmentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.scheduleAppointmentLinearLayout);
            chatToAtentionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.chatToAtentionLinearLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new ContactPresenter(this);
            titleTextView.Text = Resources.GetString(Resource.String.menu_contact);
            backLinearLayout.Visibility = ViewStates.Visible;
            SetFieldsEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(Activity, "Contacto");
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (a, b) => presenter.OnClickedBackButton();
            contactToEvvanixLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Contacto", "Tap", "Contacta a Evvanix");
                presenter.OnClickedContactForm();
            };
            branchesAndPaymentLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Contacto", "Tap", "Sucursales y puntos de pago");
                presenter.OnClickedBranchesAndPayment();
            };
            anotherWayOfPayLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Contacto", "Tap", "Otros medios de pago");
                presenter.OnClickedAnotherWayOfPay();
            };
            scheduleAppointmentLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Contacto", "Tap", "Agendar cita");
                presenter.OnClickedScheduleAppointment();
            };
            chatToAtentionLinearLayout.Click += (a, b) =>
            {
                SendAnalyticsEvent("Contacto", "Tap", "Chat de atención");
                presenter.OnClickedChatToAttention();
            };
        }

        public void NavigateToContactListSupply()
        {
            StartActivity(new Intent(Context, typeof(ContactListSupplyActivity)));
        }

        public void NavigateToBranchesAndPayment()
        {
            StartActivity(new Intent(Context, typeof(BranchesPaymentsActivity)));
        }

        public void NavigateToAnotherWayOfPay()
        {
            StartActivity(new Intent(Context, typeof(AnotherWayOfPayActivity)));
        }

        public void NavigateToScheduleAppointment()
        {
            StartActivity(new Intent(Context, typeof(ScheduleAppointmentActivity)));
        }

        public void NavigateToChatToAttention()
        {
            StartActivity(new Intent(Context, typeof(ChatToAttentionActivity)));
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
