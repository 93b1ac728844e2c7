/*
 * Profile tab of the private home, built on HomeTabFragment. SetFieldsEvents binds each menu row
 * to a label and a handler. Most handlers go to MyEvvanixPresenter, and the Navigate methods here
 * are this view's side of those taps. Fingerprint login and account deletion are handled directly
 * in this class. Sign-out runs through CloseSessionDialog: its confirmation reaches
 * OnClickedCloseSession, which hides the dialog and tells the presenter, and CloseSession opens
 * the public home. Unread notifications are checked once when the view is created and again on
 * each later resume. The result drives two separate badges: one on the home tab bar and one on the
 * notifications row.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.App.AddDocument;
using QuavaTia.Droid.App.Dialogs;
using QuavaTia.Droid.App.Profile.ChangePassword;
using QuavaTia.Droid.App.Profile.ChangeUsername;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Biometric;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Connect;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.EditPersonalData;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Notifications;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice;
using QuavaTia.Droid.Modules.PublicZone.PublicHome;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix
{
    /// <summary>
    /// Profile tab ("Mi Evvanix") of the private home: notifications, credit card space, cases,
    /// products, connect, digital invoice, account settings (with the fingerprint login toggle and
    /// the account deletion) and sign-out. Back returns to the summary tab.
    /// </summary>
    public class MyEvvanixFragment : HomeTabFragment, IMyEvvanixView, CloseSessionDialog.ICloseSessionView
    {
        public const string TAG = "MyEvvanixFragment";

        private MyEvvanixPresenter presenter;
        private CloseSessionDialog closeSessionDialog;
        /// <summary>
        /// Stays false until the first OnResume. This keeps the resume right after OnViewCreated
        /// from repeating the unread check made there.
        /// </summary>
        private bool hasResumed;

        private RelativeLayout notificationRelativeLayout;
        private View notificationMenuBadgeView;
        private RelativeLayout creditCardSpaceRelativeLayout;
        private RelativeLayout statusCasesRelativeLayout;
        private RelativeLayout productsRelativeLayout;
        private RelativeLayout connectRelativeLayout;
        private RelativeLayout virtualInvoiceRelativeLayout;
        private RelativeLayout changePasswordRelativeLayout;
        private RelativeLayout changeUsernameRelativeLayout;
        private RelativeLayout addDocumentRelativeLayout;
        private RelativeLayout editPersonalDataRelativeLayout;
        private RelativeLayout biometricRelativeLayout;
        private RelativeLayout deleteAccountRelativeLayout;
        private LinearLayout closeSessionLinearLayout;

        protected override string ScreenName => "Mi Evvanix";

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_my_evvanix;
        }

        public override void FindViews(View view)
        {
            // The base FindViews runs first so the views HomeTabFragment needs, such as the title
            // bar used by SetTitleBar, are found as well.
            base.FindViews(view);
            notificationRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.notificationRelativeLayout);
            notificationMenuBadgeView = view.FindViewById<View>(Resource.Id.notificationMenuBadgeView);
            creditCardSpaceRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.creditCardSpaceRelativeLayout);
            statusCasesRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.statusCasesRelativeLayout);
            productsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.productsRelativeLayout);
            connectRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.connectRelativeLayout);
            virtualInvoiceRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.virtualInvoiceRelativeLayout);
            changePasswordRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.changePasswordRelativeLayout);
            changeUsernameRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.changeUsernameRelativeLayout);
            addDocumentRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.addDocumentRelativeLayout);
            editPersonalDataRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.editPersonalDataRelativeLayout);
            biometricRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.biometricRelativeLayout);
            deleteAccountRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.deleteAccountRelativeLayout);
            closeSessionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.closeSessionLinearLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter and the dialog must exist before SetFieldsEvents. That method passes
            // their methods as handlers, and each method group captures its instance at binding
            // time.
            presenter = new MyEvvanixPresenter(this);
            closeSessionDialog = new CloseSessionDialog(this, Activity);
            // The title-bar back tap is routed to the presenter.
            SetTitleBar(Resource.String.my_evvanix_toolbar_text, presenter.OnClickedBackButton);
            SetFieldsEvents();
            // This is the first unread check; later checks come from OnResume once hasResumed is
            // true.
            ValidateNotificationUnread();
        }

        /// <summary>
        /// On a return from another screen (notifications, for example) the badges are checked
        /// again, since notifications may have been read or deleted there.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (HasResumed())
            {
                ValidateNotificationUnread();
            }
            // The flag is set after the check, so the first resume only arms it. Every later
            // resume re-checks the badges.
            SetHasResumed(true);
        }

        private void SetFieldsEvents()
        {
            // The first ten rows hand the tap to the presenter. Each label is a fixed text passed
            // alongside the handler, separate from the row's visible text.
            SetTap(notificationRelativeLayout, "Notificaciones", presenter.OnClickedNotifications);
            SetTap(creditCardSpaceRelativeLayout, "Cupo de crédito", presenter.OnClickedCreditCardSpace);
            SetTap(statusCasesRelativeLayout, "Estado de solicitudes", presenter.OnClickedCasesStatus);
            SetTap(productsRelativeLayout, "Productos", presenter.OnClickedProducts);
            SetTap(connectRelativeLayout, "Conecta", presenter.OnClickedConnect);
            SetTap(virtualInvoiceRelativeLayout, "Factura digital", presenter.OnClickedVirtualInvoice);
            SetTap(changePasswordRelativeLayout, "Cambiar contraseña", presenter.OnClickedChangePassword);
            SetTap(changeUsernameRelativeLayout, "Cambiar usuario", presenter.OnClickedChangeUsername);
            SetTap(addDocumentRelativeLayout, "Agregar documento", presenter.OnClickedAddDocument);
            SetTap(editPersonalDataRelativeLayout, "Editar datos personales", presenter.OnClickedEditPersonalData);
            // These two rows bypass the presenter: fingerprint login opens BiometricActivity
            // directly, and account deletion shows DeleteUserDialog over the hosting activity.
            SetTap(biometricRelativeLayout, "Ingreso con huella", () => StartActivity(new Intent(Context, typeof(BiometricActivity))));
            SetTap(deleteAccountRelativeLayout, "Eliminar cuenta", () => DeleteUserDialog.ViewDialog(Activity));
            // This tap only shows the confirmation dialog. The rest of sign-out happens in
            // OnClickedCloseSession, a member of CloseSessionDialog.ICloseSessionView.
            SetTap(closeSessionLinearLayout, "Cerrar sesión", closeSessionDialog.ShowCloseSessionDialog);
        }

        public void NavigateToNotifications()
        {
            StartActivity(new Intent(Context, typeof(NotificationActivity)));
        }

        public void NavigateToCreditCardSpace()
        {
            StartActivity(new Intent(Context, typeof(CreditCardSpaceActivity)));
        }

        public void NavigateToCasesStatus()
        {
            StartActivity(new Intent(Context, typeof(CasesStatusActivity)));
        }

        public void NavigateToProducts()
        {
            StartActivity(new Intent(Context, typeof(ProductsActivity)));
        }

        public void NavigateToConnect()
        {
            StartActivity(new Intent(Context, typeof(ConnectActivity)));
        }

        public void NavigateToVirtualInvoice()
        {
            var intent = new Intent(Context, typeof(VirtualInvoiceSuscribeActivity));
            // The PROCESS_ENGAGEMENT extra is set to "menu" for this entry point and travels to
            // VirtualInvoiceSuscribeActivity with the intent.
            intent.PutExtra("PROCESS_ENGAGEMENT", "menu");
            StartActivity(intent);
        }

        public void NavigateToChangePassword()
        {
            StartActivity(new Intent(Context, typeof(ChangePasswordActivity)));
        }

        public void NavigateToChangeUsername()
        {
            StartActivity(new Intent(Context, typeof(ChangeUsernameActivity)));
        }

        public void NavigateToAddDocument()
        {
            StartActivity(new Intent(Context, typeof(SelectDocumentActivity)));
        }

        public void NavigateToEditPersonalData()
        {
            StartActivity(new Intent(Context, typeof(EditPersonalDataActivity)));
        }

        public void OnClickedCloseSession()
        {
            // The dialog is closed before the presenter is told, so it does not stay on screen
            // over a fragment whose activity is about to finish.
            closeSessionDialog.HideCloseSessionDialog();
            presenter.OnClickedCloseSession();
        }

        /// <summary>
        /// The session is already removed; the public home opens on a new task, so back cannot
        /// return to the private zone.
        /// </summary>
        public void CloseSession()
        {
            var intent = new Intent(Context, typeof(PublicHomeActivity));
            // ClearTask only takes effect together with NewTask. Combined, they finish every
            // activity of the current task before PublicHomeActivity starts.
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(intent);
            Activity.Finish();
        }

        public void ShowNotificationBadge()
        {
            // The tab-bar badge belongs to HomeActivity; under any other host this call does
            // nothing.
            if (Activity is HomeActivity homeActivity)
                homeActivity.ShowNotificationBadge();
        }

        public void HideNotificationBadge()
        {
            if (Activity is HomeActivity homeActivity)
                homeActivity.HideNotificationBadge();
        }

        public void ShowNotificationBadgeMenu()
        {
            // This dot sits on the notifications row of this menu and is separate from the tab-bar
            // badge.
            notificationMenuBadgeView.Visibility = ViewStates.Visible;
        }

        public void HideNotificationBadgeMenu()
        {
            notificationMenuBadgeView.Visibility = ViewStates.Gone;
        }

        public void ValidateNotificationUnread()
        {
            presenter.ValidateNotificationUnread();
        }

        /// <summary>
        /// These are public accessors for hasResumed. In the code here, only OnResume sets the
        /// flag, and only to true.
        /// </summary>
        public bool HasResumed() => hasResumed;

        public void SetHasResumed(bool hasResumed)
        {
            this.hasResumed = hasResumed;
        }

        public override void OnDestroy()
        {
            // The presenter is null when the view was never created. Its OnDestroy runs before the
            // base teardown.
            presenter?.OnDestroy();
            base.OnDestroy();
        }
    }
}
