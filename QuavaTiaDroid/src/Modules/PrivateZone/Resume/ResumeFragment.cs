/*
 * Drives the resume (summary) tab of the private zone, switching the fragment between a loading
 * overlay, an empty-supply screen, a no-connection screen, a retry screen and the summary content,
 * according to callbacks from ResumeFragmentPresenter. OnViewCreated builds the presenter,
 * dialogs, click handlers and the sub-views that fill the scroll view, then requests the data.
 * When content arrives, the options, supply info, debts and either the regular chart or the smart
 * meter chart are initialised. The sub-views call back through the options, info and chart
 * interfaces this fragment implements, mostly to start other activities with analytics events.
 */
using Android.Net;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume;
using Newtonsoft.Json;
using QuavaTia.Droid.Modules.PrivateZone.Resume.Resume;
using QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter;
using QuavaTia.Droid.Modules.Utils;
using QuavaTia.Droid.App.AdobeAnalytics;
using System;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
	public class ResumeFragment : BaseFragment, IResumeView, IResumeFragmentOptionsView, IResumefragmentInfoSupplyView, IResumeFragmentChartView, IResumeFragmentInfoDebts
    {
        #region constants

        public const string TAG = "ResumeFragment";

        #endregion

        #region fields

        /// <summary>
        /// Created in OnViewCreated and used by every click handler and data callback, so none of
        /// them may run before OnViewCreated.
        /// </summary>
        private ResumeFragmentPresenter presenter;
        private LoadingDialog loadingDialog;
        /// <summary>
        /// Built once with the request-failure text and reused by ShowGenericError.
        /// </summary>
        private GenericDialog genericDialog;

        #endregion

        #region properties

        /// <summary>
        /// Plain holder for the supply code: SetSupplyCode stores any value, including null, and
        /// GetSupplyCode returns it unchanged.
        /// </summary>
        private string resumeSupplyCode;

        private ScrollView resumeContentScrollView;
        private LinearLayout loadingRedLinearLayout;
        private LinearLayout notSupplyLinearLayout;
        private LinearLayout notConnectionLinearLayout;
        private LinearLayout retryErrorLinearLayout;
        private CardView invoiceSuscribeCardView;
        /// <summary>
        /// The state screen now shown (no supply, no connection, retry or content); HideCurrentView
        /// uses it to hide the previous screen when another one appears.
        /// </summary>
        private View currentView;
        private Button retryButton;
        private Button addSupplyButton;
        private Button notConnectionRetryButton;
        private TextView titleTextView;

        private ResumeOtherOptions resumeOtherOptions;
        private ResumeInfoSupply resumeInfoSupply;
        private ResumeChart resumeChart;
        private ResumeInfoDebts resumeInfoDebts;
        private SmartMeterChart smartMeterChart;

        /// <summary>
        /// Refreshed from the presenter on each InitSplitViews call and decides which chart is
        /// shown.
        /// </summary>
        private bool IsSmartMeter;

        private CardView optionHistoricalConsumptionCardView;

        #endregion

        #region base methods

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_resume;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // SetFieldsEvents, SetToolbar and SetUpSplitViews dereference the views stored by
            // FindViews, so those views must already be found here. The presenter is created first
            // because the click handlers and GetResumeData use it, and the sub-views are built
            // before GetResumeData so the content callbacks have them ready.
            base.OnViewCreated(view, savedInstanceState);
            presenter = new ResumeFragmentPresenter(this);
            SetUpDialog();
            SetFieldsEvents();
            SetToolbar();
            SetUpSplitViews();
            presenter.GetResumeData();
        }

        private void SetUpSplitViews()
        {
            // All five sub-views look up their widgets inside the same scroll view; the options,
            // info, chart and debts views get this fragment as their callback target, while the
            // smart meter chart gets none.
            resumeOtherOptions = new ResumeOtherOptions(resumeContentScrollView, this);
            resumeInfoSupply = new ResumeInfoSupply(resumeContentScrollView, this);
            resumeChart = new ResumeChart(Activity, resumeContentScrollView, this);
            resumeInfoDebts = new ResumeInfoDebts(Activity, resumeContentScrollView, this);
            smartMeterChart = new SmartMeterChart(Activity, resumeContentScrollView);
        }
        private void SetFieldsEvents()
        {
            // Both retry buttons repeat the initial request and go through the same presenter flow
            // as OnViewCreated.
            retryButton.Click += (a, b) =>
            {

                presenter.GetResumeData();
            };

            addSupplyButton.Click += (a, b) =>
            {
                SendAnalyticsEvent("Resumen", "Tap", "Agregar número cliente");
                var intent = new Intent(Context, typeof(AddSupply.AddSupplyActivity));
                StartActivity(intent);
            };

            notConnectionRetryButton.Click += (a, b) =>
            {

                presenter.GetResumeData();
            };

            // Opens the electronic invoice subscription with the "home-banner" origin and records
            // the first activation step with Adobe analytics.
            invoiceSuscribeCardView.Click += (a, b) =>
            {
                var intent = new Intent(Context, typeof(VirtualInvoice.VirtualInvoiceSuscribeActivity));
                intent.PutExtra("PROCESS_ENGAGEMENT", "home-banner");
                StartActivity(intent);
                AdobeHelper.TrackEbillingActivationStep1(true, "app:co:mi evvanix:ebilling activation:step1", "home-banner");
            };

            // This card is only made visible for smart meter supplies (see InitSplitViews), so it
            // always passes true.
            optionHistoricalConsumptionCardView.Click += (a, b) =>
            {
                NavigateToHistoricalConsumption(true);
            };
        }

        private void SetUpDialog()
        {
            loadingDialog = new LoadingDialog(Activity);
            genericDialog = new GenericDialog(Activity,
                Resources.GetString(Resource.String.generic_request_fail_dialog_text));
        }
        private void SetToolbar()
        {
            titleTextView.Text = Resources.GetString(Resource.String.resume_toolbar_text);
        }
        /// <summary>
        /// Hides the previous state screen only when it differs from the one being shown, so
        /// showing the same screen twice leaves it visible. Example: going from no connection to
        /// retry error makes the retry layout visible, hides the no-connection layout, and the
        /// caller then records the retry layout as current.
        /// </summary>
        private void HideCurrentView(View newView)
        {
            if(currentView != null && currentView != newView)
            {
                currentView.Visibility = ViewStates.Gone;
            }
        }
        public override void FindViews(View view)
        {
            titleTextView = view.FindViewById<TextView>(Resource.Id.resumeTitleTextView);
            resumeContentScrollView = view.FindViewById<ScrollView>(Resource.Id.resumenView);
            loadingRedLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.LoadingRedLinearLayout);
            notSupplyLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notSupplyLinearLayout);
            notConnectionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.notConnectionLinearLayout);
            retryErrorLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.retryErrorLinearLayout);
            invoiceSuscribeCardView = view.FindViewById<CardView>(Resource.Id.invoiceSuscribeCardView);
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
            addSupplyButton = view.FindViewById<Button>(Resource.Id.addSupplyButton);
            notConnectionRetryButton = view.FindViewById<Button>(Resource.Id.notConnectionRetryButton);
            optionHistoricalConsumptionCardView = view.FindViewById<CardView>(Resource.Id.optionHistoricalConsumptionCardView);
            }

        public string GetSupplyCode()=> resumeSupplyCode;

        public void SetSupplyCode(string supplyCode)=> resumeSupplyCode = supplyCode;

        private void CallOpenInvoice() => presenter.CallOpenInvoice();

        #endregion

        #region fragment methods

        public void ShowLoading()
        {
            // The bottom navigation is hidden while the full-screen loading layout is visible and
            // shown again in HideLoading.
            HideNavigationBottom();
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
            ShowNavigationBottom();
        }

        public void ShowGenericError()
        {
            genericDialog.ShowDialog();
        }

        private void ShowNavigationBottom()
        {
            // Only acts when the host activity is HomeActivity; under any other host the
            // navigation bar is left as it is.
            if (Activity is PrivateZone.NavigationMenu.HomeActivity homeActivity)
                homeActivity.ShowNavigationBottom();
        }
        private void HideNavigationBottom()
        {
            if (Activity is PrivateZone.NavigationMenu.HomeActivity homeActivity)
                homeActivity.HideNavigationBottom();
        }

        public void ShowNotSupply()
        {
            SendAnalyticsScreen(Activity, "Pago público - Pago exitoso");
            notSupplyLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notSupplyLinearLayout);
            currentView = notSupplyLinearLayout;
        }

        public void ShowNotConnection()
        {
            notConnectionLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(notConnectionLinearLayout);
            currentView = notConnectionLinearLayout;

        }

        public void ShowRetryError()
        {
            retryErrorLinearLayout.Visibility = ViewStates.Visible;
            HideCurrentView(retryErrorLinearLayout);
            currentView = retryErrorLinearLayout;

        }

        public void ShowResumeContent()
        {
            InitSplitViews();
            presenter.SetUpSuscribeInvoice();
            presenter.ValidateNotificationUnRead();
            resumeContentScrollView.Visibility = ViewStates.Visible;
            HideCurrentView(resumeContentScrollView);
            currentView = resumeContentScrollView;
        }
        /// <summary>
        /// Unlike ShowResumeContent, this initialises the sub-views through their Initial methods,
        /// skips the smart meter branch, and neither hides the current screen nor records the
        /// scroll view as current.
        /// </summary>
        public void ShowResumeContentInitial()
        {
            InitSplitViewsInitial();
            presenter.SetUpSuscribeInvoice();
            presenter.ValidateNotificationUnRead();
            resumeContentScrollView.Visibility = ViewStates.Visible;
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        public void ShowSuscribeInvoice()
        {
            invoiceSuscribeCardView.Visibility = ViewStates.Visible;
        }

        public void HideSuscribeInvoice()
        {
            invoiceSuscribeCardView.Visibility = ViewStates.Gone;
        }

        private void InitSplitViews()
        {
            // The smart meter flag is read before any sub-view is initialised because it picks
            // between the smart meter chart and the regular chart.
            IsSmartMeter = presenter.GetIsSmartMeter();
            resumeOtherOptions.InitOtherOptions();
            resumeInfoSupply.InitResumeInfoSupply();
            if (IsSmartMeter)
            {

                optionHistoricalConsumptionCardView.Visibility = ViewStates.Visible;
                // A smart meter supply starts on the weekly period, matching the first tab of the
                // smart meter chart.
                smartMeterChart.ShowInfo("W");

            }
            else
            {
                optionHistoricalConsumptionCardView.Visibility = ViewStates.Gone;
                resumeChart.InitResumeInfoSupply();
            }

            resumeInfoDebts.InitResumeInfoDebts();

        }
        private void InitSplitViewsInitial()
        {

            resumeOtherOptions.InitOtherOptions();
            resumeInfoSupply.InitResumeInfoSupply();
            resumeChart.InitResumeInfoSupplyInitial();
            resumeInfoDebts.InitResumeInfoDebtsInitial();
        }

        public void ShowNotificationBadge()
        {
            if (Activity is PrivateZone.NavigationMenu.HomeActivity homeActivity)
                homeActivity.ShowNotificationBadge();
        }

        public void HideNotificationBadge()
        {
            if (Activity is PrivateZone.NavigationMenu.HomeActivity homeActivity)
                homeActivity.HideNotificationBadge();
        }


        /// <summary>
        /// The presenter and the four sub-views are released before the base class runs; the smart
        /// meter chart is not part of this sequence.
        /// </summary>
        public override void OnDestroy()
        {
            presenter.OnDestroy();
            resumeOtherOptions.OnDestroy();
            resumeInfoSupply.OnDestroy();
            resumeChart.OnDestroy();
            resumeInfoDebts.OnDestroy();
            base.OnDestroy();
        }

        #endregion

        #region navigation methods

        public void NavigateToPreviusReceipts()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Facturas anteriores");
            var intent = new Intent(Context, typeof(HistoricalList.HistoricalInvoices.HistoricalInvoicesActivity));
            StartActivity(intent);
        }

        public void NavigateToPreviusPayment()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Pagos anteriores");
            var intent = new Intent(Context, typeof(HistoricalList.HistoricalPayment.HistoricalPaymentActivity));
            StartActivity(intent);
        }

        public void NavigateToSOS()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Falla en el hogar");
            var intent = new Intent(Context, typeof(Modules.Commons.FailureAtHome.FailureAtHomeActivity));
            // The principal supply's detail is sent as JSON under "SUPPLY" and its code under
            // "SUPPLY_NUMBER", so the supply must be loaded before the SOS option is tapped.
            var supplyPrincipal = presenter.GetSupplyPrincipal();
            var resumeSupplyDetailModel = JsonConvert.SerializeObject(supplyPrincipal.SupplyDetail);
            intent.PutExtra("SUPPLY", resumeSupplyDetailModel);
            intent.PutExtra("SUPPLY_NUMBER", supplyPrincipal.CodigoSuministro);
            StartActivity(intent);
        }

        public void NavigateToMeterReading()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Ingresar Lectura");
            var intent = new Intent(Context, typeof(MeterReading.MeterReadingActivity));
            StartActivity(intent);
        }

        public void NavigateToSupplyList()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Mis cuentas");
            var intent = new Intent(Context, typeof(AddSupply.ListSupply.AddSupplyListActivity));
            StartActivity(intent);
        }

        public void NavigateToHistoricalConsumption(bool isSmartMeter)
        {
            SendAnalyticsEvent("Resumen", "Tap", "Ver factura");
            var intent = new Intent(Context, typeof(HistoricalList.HistoricalConsumptions.HistoricalConsumptionsActivity));
            intent.PutExtra("IS_SMARTMETER", isSmartMeter);
            StartActivity(intent);
        }

        public void NavigateToPayment()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Pagar");
            var intent = new Intent(Context, typeof(Payment.PaymentSelection.PaymentSelectionActivity));
            intent.PutExtra("PROCESS_ENGAGEMENT", "home-banner");
            StartActivity(intent);
        }

        public void NavigateToHistoricalPayment()
        {
            var intent = new Intent(Context, typeof(HistoricalList.HistoricalPayment.HistoricalPaymentActivity));
            StartActivity(intent);
        }

        #endregion

        #region custom methods
        /// <summary>
        /// Routes the browser request through the presenter, which owns the invoice data.
        /// </summary>
        public void OpenBrowserInvoice() => CallOpenInvoice();

        public void NavigateToShowInvoice(string urlPDF)
        {
            SendAnalyticsEvent("Resumen", "Tap", "Ver factura");
            AdobeHelper.TrackBillDownloadStepOk_Ko(true, "downloadBillOK", true, "home-banner", " ",  " ");
            // A URL without "http" in it is not opened; the loading dialog is closed and the
            // method returns. Otherwise the URL is parsed and handed to any activity that can view
            // it through ACTION_VIEW.
            if (!urlPDF.Contains("http"))
            {
                loadingDialog.HideDialog();
                return;
            }

            Android.Net.Uri uri = Android.Net.Uri.Parse(urlPDF);

            Intent intent = new Intent(Intent.ActionView, uri);
            Activity.StartActivity(intent);
        }

        public void OpenInvoice()
        {
            SendAnalyticsEvent("Resumen", "Tap", "Abrir factura");
            var intent = new Intent(Context, typeof(Home.OpenInvoice.OpenInvoiceActivity));
            StartActivity(intent);
        }

        public void NavigateToCalendar()
        {
            // Any exception while starting the calendar is caught and written to the console, so a
            // failed tap leaves the user on this screen without a message.
            try
            {
                SendAnalyticsEvent("Resumen", "Tap", "Calendario de Facturación");
                var intent = new Intent(Context, typeof(Calendar.InvoicesCalendarActivity));
                StartActivity(intent);
            }
            catch (Exception e)
            {
                Console.WriteLine("NavigateToCalendar Exception : " + e.Message);
            }
        }

        #endregion
    }
}
