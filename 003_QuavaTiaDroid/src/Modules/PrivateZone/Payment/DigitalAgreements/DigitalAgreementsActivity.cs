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
using QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements
{
    /// <summary>
    /// Digital payment agreements: the user picks the supply whose debt to pay in instalments; it becomes the principal supply and the agreement request opens. Portrait only.
    /// </summary>
    [Activity(Label = "DigitalAgreementsActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DigitalAgreementsActivity : BaseActivity, IDigitalAgreementsActivityView, ISupplyCallback
    {
        private DigitalAgreementsPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        public override int ProvideLayoutId() => Resource.Layout.activity_digital_agreements;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new DigitalAgreementsPresenter(this);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            titleTextView.Text = GetString(Resource.String.digital_agreements_title_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            ShowSuppliesList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Convenios digitales");
        }

        public void ShowSuppliesList()
        {
            if (SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.digital_agreements_fragment, SuppliesFragment.NewInstance(GetString(Resource.String.digital_agreements_select_supply_text)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            SendAnalyticsEvent("Convenios digitales", "Tap", "Seleccionar cuenta");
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

        public void NavigateToRequestAgreement()
        {
            StartActivity(new Intent(this, typeof(RequestAgreementActivity)));
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
