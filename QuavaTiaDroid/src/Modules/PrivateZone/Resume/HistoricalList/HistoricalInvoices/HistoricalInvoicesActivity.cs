/*
 * Shows the past-invoices screen for the first stored supply: a toolbar with a back control, the
 * supply's address and client number, and a ViewPager of two year tabs. OnCreate binds the views,
 * fills the header and wires the back click. It then creates HistoricalInvoicesPresenter and asks
 * it for invoice data, and the presenter calls back SetupPager and StopLottieLoading. Going back
 * runs the in-app review flow before the activity finishes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Com.Airbnb.Lottie;
using Bussiness.LoadData;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using System;
using Android.Views;
using System.Collections.Generic;
using System.Linq;
using Data.models.Home;
using Android.Graphics;
using Xamarin.Essentials;
using System.Threading.Tasks;
using System.Globalization;
using Common.functions;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices
{


    [Activity(Label = "HistoricalInvoicesActivity",
        Theme = "@style/AppTheme",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class HistoricalInvoicesActivity : BaseActivity, IHistoricalInvoicesView
    {
        private Button retryButton;
        private Button addSupplyButton;
        private LinearLayout backLinearLayout;
        private Button notConnectionRetryButton;
        private TextView address;
        private TextView clientNumber;
        private HistoricalInvoicesPresenter presenter;
        private TextView titleTextView;
        private HistoricalInvoicesPagerAdapter adapter;
        #region Attributes.

        AppReviewAndroid appReviewAndroid;
        LottieAnimationView loadingLottie;

        #endregion
        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_historical_invoices;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Xamarin.Essentials is initialised with this activity before its APIs are used, and
            // OnRequestPermissionsResult forwards permission results to it.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            SetContentView(ProvideLayoutId());

            // FindViews must run first, because the next four calls use the fields it sets.
            FindViews();
            SetToolbar();
            LoadToolbar();
            SetSupplyContent();
            SetFieldsEvents();

            // The presenter is created after the back click is wired; the handler reads presenter
            // only when clicked.
            presenter = new HistoricalInvoicesPresenter(this);
            presenter.GetInvoiceData();

            // NavigateBackAsync uses this instance, so it must exist before the back control is
            // used.
            appReviewAndroid = new AppReviewAndroid();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Sends the screen name on every resume, not only on creation.
            SendAnalyticsScreen(this, "Facturas anteriores");
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.tv_actionbar_title);
            address = FindViewById<TextView>(Resource.Id.addressTextView);
            clientNumber = FindViewById<TextView>(Resource.Id.clientNumber);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.toolbar_back);
            loadingLottie = FindViewById<LottieAnimationView>(Resource.Id.loadingLottie);
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
        }

        private void LoadToolbar()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Only StopLottieLoading changes the loading animation; these view callbacks have empty
        /// bodies.
        /// </summary>
        public void ShowLoading()
        {
        }

        public void HideLoading()
        {
        }

        public void StopLottieLoading()
        {
            loadingLottie.Visibility = ViewStates.Gone;
        }

        private void SetToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.information_history_detail_title);
        }

        public void ShowNotSupply()
        {
        }

        public void ShowNotConnection()
        {
        }

        public void ShowRetryError()
        {
        }

        /// <summary>
        /// Opens on page 1, which the pager adapter titles with the current year. The tab layout is
        /// attached afterwards so it shows that page as selected.
        /// </summary>
        public void SetupPager(List<HistoricalInvoicesFaro> invoices)
        {
            this.adapter = new HistoricalInvoicesPagerAdapter(SupportFragmentManager, invoices);

            var viewPager = (ViewPager)this.FindViewById(Resource.Id.vp_information_history);
            viewPager.Adapter = this.adapter;

            TabLayout tabLayout = FindViewById<TabLayout>(Resource.Id.tl_information_history);

            viewPager.CurrentItem = 1;

            tabLayout.SetupWithViewPager(viewPager);
        }

        private void SetSupplyContent()
        {
            SupplyPrincipal supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            if (supplyPrincipal != null)
            {
                // For example, Direccion "CALLE MAYOR. 5 " and CodigoMunicipio "123" give "Calle
                // Mayor 5, 123": dots are removed, the text is trimmed and joined, then lowercased
                // and title-cased. Without a stored supply both labels are left unchanged.
                string dir = supplyPrincipal.Direccion.Replace(".", "").Trim() + ", " + supplyPrincipal.CodigoMunicipio;
                address.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(dir.ToLower());
                // The client number is the supply code, a dash, and the digit AddCheckDigitCol
                // computes from that code.
                clientNumber.Text = "Nº de cliente " + supplyPrincipal.CodigoSuministro + "-" +
                        ValidationUtility.AddCheckDigitCol(supplyPrincipal.CodigoSuministro);
            }
        }

        /// <summary>
        /// Finishes only after the in-app review task completes.
        /// </summary>
        public async Task NavigateBackAsync()
        {
            await appReviewAndroid.InAppReview().ConfigureAwait(false);
            Finish();
        }

        /// <summary>
        /// Closes without the review flow.
        /// </summary>
        public void NavigateBack()
        {
            Finish();
        }
    }
}
