/*
 * Shows the details of one historical payment. The payment fields come from intent extras read in
 * OnCreate, and the header with client number and address comes from
 * DetailHistoricalPaymentPresenter, which reads the principal supply and calls SetTexts. The back
 * area starts the in-app review on the main thread and asks the presenter to go back, and the
 * presenter calls GoBack, which runs OnBackPressed.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Home;
using QuavaTia.Droid.Modules.Analytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalPayment.DetailPayment
{
    /// <summary>
    /// Portrait only; orientation and screen-size changes do not recreate the activity.
    /// </summary>
    [Android.App.Activity(Label = "DetailHistoricalPaymentActivity", Theme = "@style/AppTheme", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize), ScreenOrientation = ScreenOrientation.Portrait)]
    public class DetailHistoricalPaymentActivity : BaseActivity, IDetailHistoricalPaymentView, IRetryCallback
    {
        private DetailHistoricalPaymentPresenter detailHistoricalPaymentsPresenter;
        private AppReviewAndroid appReviewAndroid;

        private TextView appBarTitle;
        private LinearLayout backLinearLayout;
        private LoadingDialog loadingDialog;

        /// <summary>
        /// Filled from intent extras in OnCreate; an extra that was not sent leaves its field null.
        /// </summary>
        public string clientNumberDetail;
        public string clientAddressDetail;
        public string typeDocumentDetail;
        public string amountDetail;
        public string dateDetail;
        public string payPlaceDetail;

        public TextView clientNumberDetailText;
        public TextView clientAddressDetailText;
        public TextView typeDocumentDetailText;
        public TextView amountDetailText;
        public TextView dateDetailText;
        public TextView payPlaceDetailText;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.activity_detail_history_payment;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetViewEvents();
            loadingDialog = new LoadingDialog(this);
            appReviewAndroid = new AppReviewAndroid();
            backLinearLayout.Visibility = ViewStates.Visible;
            // The extras must be read before FindInfoPersonal runs, because that call reaches
            // SetTexts synchronously and SetTexts displays these fields.
            typeDocumentDetail = this.Intent.GetStringExtra("typeDocumentDetail");
            amountDetail = this.Intent.GetStringExtra("amountDetail");
            dateDetail = this.Intent.GetStringExtra("dateDetail");
            payPlaceDetail = this.Intent.GetStringExtra("payPlaceDetail");
            detailHistoricalPaymentsPresenter = new DetailHistoricalPaymentPresenter(this);
            detailHistoricalPaymentsPresenter.FindInfoPersonal();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Passes permission results to Xamarin.Essentials, which is initialised in OnCreate.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }


        private void FindViews()
        {
            // Unlike other screens, there is no try block here, so a missing id leaves a null
            // field and SetTexts throws when it uses it.
            appBarTitle                   = FindViewById<TextView>(Resource.Id.tv_title_appbar);
            backLinearLayout              = FindViewById<LinearLayout>(Resource.Id.item_appbar_goback);
            clientNumberDetailText        = FindViewById<TextView>(Resource.Id.tv_client_number_description);
            clientAddressDetailText       = FindViewById<TextView>(Resource.Id.tv_address_supply_principal);
            typeDocumentDetailText        = FindViewById<TextView>(Resource.Id.tv_type_document);
            amountDetailText              = FindViewById<TextView>(Resource.Id.tv_amount);
            dateDetailText                = FindViewById<TextView>(Resource.Id.tv_date);
            payPlaceDetailText            = FindViewById<TextView>(Resource.Id.tv_pay_place);
        }

        public void SetTexts(string Address, string supplyNumber)
        {
            appBarTitle.Text              = this.Resources.GetString(Resource.String.history_payment_title_appbar);
            // The client number gets a hyphen and the check digit that
            // ValidationUtility.AddCheckDigitCol computes from supplyNumber.
            clientNumberDetailText.Text   = this.Resources.GetString(Resource.String.client_number) + " " + supplyNumber + "-" + ValidationUtility.AddCheckDigitCol(supplyNumber);
            clientAddressDetailText.Text  = Address;
            typeDocumentDetailText.Text   = typeDocumentDetail;
            // The raw amount extra goes through ReturnStringValueOnlyInteger and then
            // FormattedAmount before "$" is prepended.
            amountDetailText.Text         = "$" + ValidationUtility.FormattedAmount(ValidationUtility.ReturnStringValueOnlyInteger(amountDetail));
            dateDetailText.Text           = dateDetail;
            payPlaceDetailText.Text       = payPlaceDetail;
        }

        private void SetViewEvents()
        {
            backLinearLayout.Click += (sender, args) => {

                // The review prompt is queued on the main thread and is not awaited by the click
                // handler, so the back call below runs without waiting for it.
                MainThread.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        await appReviewAndroid.InAppReview().ConfigureAwait(false);
                    }
                    catch (System.Exception)
                    {
                        // When the review throws, the presenter's back handler is also called from
                        // here.
                        detailHistoricalPaymentsPresenter.OnBackButtonClicked();
                    }
                });

                detailHistoricalPaymentsPresenter.OnBackButtonClicked();
            };
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void Retry()
        {

        }

        public void GoBack()
        {
            // The presenter's back request resolves to the system back behaviour, which finishes
            // this activity.
            OnBackPressed();
        }

    }
}
