/*
 * Builds the contact menu tab. It has five tappable rows, each handed with a label to SetTap and
 * routed to a presenter method. That method calls back into one of the Navigate methods, which
 * starts the matching activity. The title bar's back action also goes through the presenter. The
 * presenter is created in OnViewCreated, after FindViews has bound the rows, and is told to drop
 * its view reference when the tab is destroyed.
 */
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

namespace QuavaTia.Droid.Modules.PrivateZone.Contact
{
    /// <summary>
    /// Contact tab of the private home: a request about a supply, branches and payment points,
    /// other ways to pay, appointments and the chat. Back returns to the summary tab.
    /// </summary>
    public class ContactFragment : HomeTabFragment, IContactView
    {
        public const string TAG = "ContactFragment";

        private ContactPresenter presenter;
        private LinearLayout contactToEvvanixLinearLayout;
        private LinearLayout branchesAndPaymentLinearLayout;
        private LinearLayout anotherWayOfPayLinearLayout;
        private LinearLayout scheduleAppointmentLinearLayout;
        private LinearLayout chatToAtentionLinearLayout;

        /// <summary>
        /// Screen name supplied to the base fragment.
        /// </summary>
        protected override string ScreenName => "Contacto";

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_contact_view;
        }

        /// <summary>
        /// The base fragment binds its own views first; then the five menu rows are looked up in
        /// the inflated layout.
        /// </summary>
        public override void FindViews(View view)
        {
            base.FindViews(view);
            contactToEvvanixLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.contactToEvvanixLinearLayout);
            branchesAndPaymentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.branchesAndPaymentLinearLayout);
            anotherWayOfPayLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.anotherWayOfPayLinearLayout);
            scheduleAppointmentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.scheduleAppointmentLinearLayout);
            chatToAtentionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.chatToAtentionLinearLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter must exist before the next two calls, since they build delegates from
            // its methods, and building a delegate over a null instance throws.
            presenter = new ContactPresenter(this);
            SetTitleBar(Resource.String.menu_contact, presenter.OnClickedBackButton);
            SetFieldsEvents();
        }

        /// <summary>
        /// Each row is bound with a label string and the presenter handler it runs on tap.
        /// </summary>
        private void SetFieldsEvents()
        {
            SetTap(contactToEvvanixLinearLayout, "Contacta a Evvanix", presenter.OnClickedContactForm);
            SetTap(branchesAndPaymentLinearLayout, "Sucursales y puntos de pago", presenter.OnClickedBranchesAndPayment);
            SetTap(anotherWayOfPayLinearLayout, "Otros medios de pago", presenter.OnClickedAnotherWayOfPay);
            SetTap(scheduleAppointmentLinearLayout, "Agendar cita", presenter.OnClickedScheduleAppointment);
            SetTap(chatToAtentionLinearLayout, "Chat de atención", presenter.OnClickedChatToAttention);
        }

        /// <summary>
        /// Each Navigate method opens its screen over the host activity with the fragment's
        /// Context; none of them passes extras.
        /// </summary>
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

        /// <summary>
        /// The presenter clears its view reference first, so taps that arrive after destruction no
        /// longer navigate.
        /// </summary>
        public override void OnDestroy()
        {
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
