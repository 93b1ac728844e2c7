using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm.Report;

namespace QuavaTia.Droid.Modules.PrivateZone.Contact.ContactForm
{
    /// <summary>
    /// Request or complaint about a supply: the user picks the supply; it becomes the principal supply and the contact form opens. Portrait only.
    /// </summary>
    [Activity(Label = "ContactListSupplyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactListSupplyActivity : BaseActivity, ISupplyCallback
    {
        private ContactListSupplyPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        public override int ProvideLayoutId() => Resource.Layout.activity_contact_list_supply;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new ContactListSupplyPresenter(this);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            titleTextView.Text = GetString(Resource.String.fragment_contact_evvanix);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            ShowSuppliesList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Contacto - Cuentas");
        }

        public void ShowSuppliesList()
        {
            if (SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.contactListFragment, SuppliesFragment.NewInstance(GetString(Resource.String.title_supplylist_contact)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            SendAnalyticsEvent("Contacto - Cuentas", "Tap", "Seleccionar cuenta");
            presenter.OnSupplySelected(supply);
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void DoBack()
        {
            Finish();
        }

        public void NavigateToContactForm()
        {
            StartActivity(new Intent(this, typeof(ContactFormReportActivity)));
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
