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
using QuavaTia.Droid.Modules.PrivateZone.Payment.ATS.GenerateAts;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.ATS
{
    /// <summary>
    /// Due-date extension (ATS): the user picks the supply; it becomes the principal supply and the extension request opens. Portrait only.
    /// </summary>
    [Activity(Label = "AtsActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AtsActivity : BaseActivity, IAtsActivityView, ISupplyCallback
    {
        private AtsPresenter presenter;
        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;

        public override int ProvideLayoutId() => Resource.Layout.activity_ats;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new AtsPresenter(this);
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            SetTitle();
            SetViewEvents();
            backLinearLayout.Visibility = ViewStates.Visible;
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            ShowSuppliesList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Ampliación de fecha de pago");
        }

        public void SetTitle()
        {
            titleTextView.Text = GetString(Resource.String.ats_title_text);
        }

        /// <summary>
        /// The supply list raises its own events; this screen only has the back link.
        /// </summary>
        public void SetViewEvents()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        public void ShowSuppliesList()
        {
            if (SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.ats_fragment, SuppliesFragment.NewInstance(GetString(Resource.String.ats_select_supply_text)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            SendAnalyticsEvent("Ampliación de fecha de pago", "Tap", "Seleccionar cuenta");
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

        public void NavigateToGenerateAts()
        {
            StartActivity(new Intent(this, typeof(GenerateAtsActivity)));
        }

        protected override void OnDestroy()
        {
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
