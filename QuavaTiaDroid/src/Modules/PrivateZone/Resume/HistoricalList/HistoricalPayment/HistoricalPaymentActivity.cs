/*
 * Shows the previous-payments screen: a header with the supply address and client number, a
 * two-tab pager with one page per year, and a container for error fragments. OnCreate wires the
 * views and creates the presenter, whose GetPaymentData call then drives the screen through the
 * view methods (loading, list, empty, error). Retry, from the retry callback, repeats that call.
 * activeFragment holds the error fragment currently in the container, so the same kind is not
 * added twice and the previous one is removed when another replaces it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.App;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Commons.GeneralError;
using QuavaTia.Droid.Modules.Commons.InternetError;
using QuavaTia.Droid.Modules.Commons.PreviousPaymentsError;
using QuavaTia.Droid.Modules.Core;
using Google.Android.Material.Tabs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Activity = Android.App.Activity;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment
{
    /// <summary>
    /// Locked to portrait. Size and orientation changes are declared as handled by the activity, so
    /// they do not recreate it.
    /// </summary>
    [Android.App.Activity(Label = "HistoricalPaymentActivity", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class HistoricalPaymentActivity : Modules.Core.BaseActivity, IHistoricalPaymentView, Commons.IRetryCallback
    {
        private LinearLayout backLinearLayout;
        private TextView address;
        private TextView clientNumber;
        private HistoricalPaymentPresenter presenter;
        private TextView titleTextView;
        private HistoricalPaymentPagerAdapter adapter;
        private LinearLayout loadingRedLinearLayout;
        /// <summary>
        /// The error fragment currently added to errorPaymentsFragment, or null before any error
        /// has been shown.
        /// </summary>
        private BaseFragment activeFragment;

        public override int ProvideLayoutId() { return Resource.Layout.activity_historical_payment; }

        private LinearLayout recyclerHistoricalPayment;
        private FrameLayout noDataFragment;
        private FrameLayout errorPaymentsFragment;
        private ViewPager viewPagerPayment;
        private AppReviewAndroid appReviewAndroid;

        /// <summary>
        /// Views must be found before SetToolbar and SetFieldsEvents use them. The back click reads
        /// presenter only when tapped, so creating the presenter afterwards works. GetPaymentData
        /// runs last, when every view it may touch exists.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Xamarin.Essentials needs this init for its permission handling;
            // OnRequestPermissionsResult forwards results to it.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetToolbar();
            SetFieldsEvents();
            presenter = new HistoricalPaymentPresenter(this);
            appReviewAndroid = new AppReviewAndroid();
            presenter.GetPaymentData();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The screen view is reported on every resume, not only on the first creation.
            SendAnalyticsScreen(this, "Pagos anteriores");
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            address = FindViewById<TextView>(Resource.Id.supply_address);
            clientNumber = FindViewById<TextView>(Resource.Id.supply_client_number);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            viewPagerPayment = FindViewById<ViewPager>(Resource.Id.viewPagerHistoricalPayment);
            recyclerHistoricalPayment = FindViewById<LinearLayout>(Resource.Id.recyclerHistoricalPayment);
            noDataFragment = FindViewById<FrameLayout>(Resource.Id.noDataFragment);
            errorPaymentsFragment = FindViewById<FrameLayout>(Resource.Id.errorPaymentsFragment);
        }

        private void SetToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.historical_payment_title);
            backLinearLayout.Visibility = Android.Views.ViewStates.Visible;
        }

        private void SetFieldsEvents()
        {
            backLinearLayout.Click += (sender, EventArgs) => { presenter.OnClickedBackButton(); };
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = Android.Views.ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = Android.Views.ViewStates.Gone;
        }

        public void SetSupplyContent(string direccion, string codigoMunicipio, string codigoSuministro)
        {
            // Periods are removed and the municipality code is appended. The text is lowercased
            // before ToTitleCase because ToTitleCase leaves all-capital words unchanged. For
            // example, "AV. NORTE 12" and "CENTRO" become "Av Norte 12, Centro".
            string concatAddress = string.Concat(direccion.Replace(".","").Trim(), ", ", codigoMunicipio);
            address.Text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(concatAddress.ToLower());
            // Shows the supply code, a hyphen, and the check digit computed from that code.
            clientNumber.Text = string.Concat(new string[] { "Nº de cliente ", codigoSuministro, "-", ValidationUtility.AddCheckDigitCol(codigoSuministro)});
        }

        public async Task NavigateBackAsync()
        {
            // The in-app review flow completes before the activity finishes.
            await appReviewAndroid.InAppReview().ConfigureAwait(false);
            Finish();
        }

        /// <summary>
        /// Clears any error view and shows the pager with the list.
        /// </summary>
        public void GenerateListHistoricalPayments(List<HistoricalPayments> listHistoricalPayments)
        {
            errorPaymentsFragment.Visibility = Android.Views.ViewStates.Gone;
            recyclerHistoricalPayment.Visibility = Android.Views.ViewStates.Visible;
            viewPagerPayment.Visibility = Android.Views.ViewStates.Visible;
            noDataFragment.Visibility = Android.Views.ViewStates.Gone;
            SetUpAdapter(listHistoricalPayments);
        }

        /// <summary>
        /// Same as GenerateListHistoricalPayments, but also shows the no-data overlay on top of the
        /// pager.
        /// </summary>
        public void GenerateEmptyHistoricalPayments(List<HistoricalPayments> listHistoricalPayments)
        {
            errorPaymentsFragment.Visibility = Android.Views.ViewStates.Gone;
            recyclerHistoricalPayment.Visibility = Android.Views.ViewStates.Visible;
            viewPagerPayment.Visibility = Android.Views.ViewStates.Visible;
            noDataFragment.Visibility = Android.Views.ViewStates.Visible;
            SetUpAdapter(listHistoricalPayments);
        }

        /// <summary>
        /// Rebuilds the pager on each call. The pager adapter reads payment[0] and payment[1], so
        /// the list needs at least two entries.
        /// </summary>
        public void SetUpAdapter(List<Data.models.Home.HistoricalPayments> payment)
        {
            adapter = new HistoricalPaymentPagerAdapter(SupportFragmentManager, payment);
            var viewPager = (ViewPager)FindViewById(Resource.Id.viewPagerHistoricalPayment);
            viewPager.Adapter = adapter;
            var tabLayout = FindViewById<TabLayout>(Resource.Id.tabsHistoricalPayment);
            // Opens on the second tab, which holds the fragment created with position 2; the tab
            // strip is linked afterwards.
            viewPager.CurrentItem = 1;
            tabLayout.SetupWithViewPager(viewPager);
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop brings an existing HomeActivity to the front and drops the activities above
            // it; Finish then closes this screen too.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void ShowNoInternetView()
        {
            // Skips the swap when the no-internet fragment is already showing. This path leaves
            // the list area's visibility unchanged.
            if (activeFragment is InternetErrorFragment) { return; }
            ShowFragment(new InternetErrorFragment(), nameof(InternetErrorFragment));
        }

        public void ShowUnavailableView()
        {
            // Hides the list area and shows the error container before its fragment is swapped.
            errorPaymentsFragment.Visibility = Android.Views.ViewStates.Visible;
            recyclerHistoricalPayment.Visibility = Android.Views.ViewStates.Gone;

            if (activeFragment is GeneralErrorFragment) { return; }
            ShowFragment(new GeneralErrorFragment(), nameof(GeneralErrorFragment));
        }

        public void ShowPreviousPaymentsView()
        {
            errorPaymentsFragment.Visibility = Android.Views.ViewStates.Visible;
            recyclerHistoricalPayment.Visibility = Android.Views.ViewStates.Gone;

            if (activeFragment is PreviousPaymentsErrorFragment) { return; }
            ShowFragment(new PreviousPaymentsErrorFragment(), nameof(PreviousPaymentsErrorFragment));
        }

        /// <summary>
        /// Adds the new fragment and removes the previous one in a single transaction, then records
        /// the new one as active.
        /// </summary>
        private void ShowFragment(BaseFragment fragment, string TAG)
        {
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.errorPaymentsFragment, fragment, TAG);
            if (activeFragment != null)
            {
                transaction.Remove(activeFragment);
            }
            transaction.Commit();
            activeFragment = fragment;
        }

        public void Retry() { presenter.GetPaymentData(); }
    }
}
