/*
 * Shows the payment methods available for the debts passed in the intent extras and lets the user
 * pick one before going on to the payment gateway. OnCreate reads the extras and asks
 * PaymentMethodPresenter to fetch the methods. The presenter calls back through IPaymentMethod to
 * show the loading dialog, the supply card, the method list or the error view. Selecting a row
 * reaches UpdateSelectedPaymentMethod through the presenter, which stores the chosen Url and cart
 * id and enables the pay button. Pressing that button starts PaymentGatewayActivity with the
 * selection and the supply data as extras.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Response.Payment_method.Retrieve;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PublicZone.Payment.PaymentMethods.Adapter;
using QuavaTia.Droid.Modules.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentMethods
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentMethodActivity : BaseActivity, IPaymentMethod
    {
        public const string DEBTS_BODY = "BODY";
        /// <summary>
        /// Extra key whose string value is kept as the total to pay, then formatted for display and
        /// forwarded to the gateway.
        /// </summary>
        public const string AMOUNT = "AMOUNT";
        public const string SUPPLY = "SUPPLY";
        public const string EXTRA_SUPPLY = "EXTRA_SUPPLY";

        LinearLayout backLinearLayout;
        TextView titleTextView;
        CardView supplyInfoCardView;
        TextView supplyUserAddressTextView;
        TextView supplyClientNumberTextView;

        /// <summary>
        /// Filled from the USER_DEBTS extra; stays null when that extra is absent.
        /// </summary>
        List<Deuda> totalDebts;
        string totalAmountToPay;
        string supplyNumber;
        string supplyAddress;
        string supplyMunicipality;

        LinearLayout selectorchannelpayLinearLayout;
        TextView countSelectedElementsTextView;

        RecyclerView paymentmethodlistRecyclerView;
        GenericRecyclerListAdapter<Url> paymentMethodListAdapter;
        RecyclerView.LayoutManager recyclerviewLayoutManger;
        RecyclerView.Adapter recyclerviewAdapter;

        TextView totalamounttopayTextView;
        RelativeLayout totalPaymentRelativeLayout;
        /// <summary>
        /// urlItem and Idcart hold the current selection and are set only by
        /// UpdateSelectedPaymentMethod.
        /// </summary>
        Url urlItem;
        private string Idcart;
        Button gotogatewaypayButton;
        LinearLayout genericError;
        Button genericErrorRetryButton;
        GetPaymentMethodsResponse paymentMethodsResponse;

        LoadingDialog loadingDialog;
        PaymentMethodPresenter paymentMethodPresenter;

        public override int ProvideLayoutId() => Resource.Layout.activity_payment_method;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // The dialog and the presenter must exist before the fetch starts, because the
            // presenter calls ShowLoadingDialog right away.
            loadingDialog = new LoadingDialog(this);
            paymentMethodPresenter = new PaymentMethodPresenter(this);

            // Views are looked up before SetTitle and SetEvents use them, and the extras are read
            // before ExecuteGetPaymentMethodsTask passes them to the presenter.
            FindViews();
            SetTitle();
            GetExtras();
            SetEvents();
            ExecuteGetPaymentMethodsTask();
            AdobeHelper.TrackPaymentPublicZoneStep3(false, "app:co:prelogin-home:payment:step3");
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Pago público - Seleccionar método de pago");
        }

        private void FindViews()
        {
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            supplyInfoCardView = FindViewById<CardView>(Resource.Id.supplyInfoCardView);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.supplyUserAddressTextView);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.supplyClientNumberTextView);

            selectorchannelpayLinearLayout = FindViewById<LinearLayout>(Resource.Id.selectorchannelpayLinearLayout);
            countSelectedElementsTextView = FindViewById<TextView>(Resource.Id.countSelectedElements);

            paymentmethodlistRecyclerView = FindViewById<RecyclerView>(Resource.Id.paymentmethodlistRecyclerView);
            recyclerviewLayoutManger = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            paymentmethodlistRecyclerView.SetLayoutManager(recyclerviewLayoutManger);

            genericError = FindViewById<LinearLayout>(Resource.Id.genericError);
            genericErrorRetryButton = FindViewById<Button>(Resource.Id.genericerrorretryButton);

            totalPaymentRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.UpdatedtotalamountLayout);
            totalamounttopayTextView = FindViewById<TextView>(Resource.Id.updatedtotalamounttopayTextView);
            gotogatewaypayButton = FindViewById<Button>(Resource.Id.gotogatewaypayButton);
        }

        private void SetTitle()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
            titleTextView.Text = Resources.GetString(Resource.String.activity_payment_method);
        }

        private void SetEvents()
        {
            backLinearLayout.Click += delegate
            {
                OnBackPressed();
            };

            // Retrying calls GetPaymentMethod again, which builds a new cart id and a new request
            // from the same extras.
            genericErrorRetryButton.Click += delegate
            {
                ExecuteGetPaymentMethodsTask();
            };

            gotogatewaypayButton.Click += delegate
            {
                SendAnalyticsEvent("Pago_público", "Tap", "Continuar a pasarela PSE");
                OnClickPaymentMethod();
                AdobeHelper.TrackPaymentPublicZoneClickPagar(false, "clickPagar");
            };

            // The selected-debts counter also works as a back control.
            countSelectedElementsTextView.Click += delegate
            {
                OnBackPressed();
            };
        }

        /// <summary>
        /// Each field is set only when its key is present, so a missing extra leaves its field
        /// null. USER_DEBTS holds a JSON list of Deuda.
        /// </summary>
        private void GetExtras()
        {
            Bundle extras = Intent.Extras;

            if (extras != null)
            {
                if (extras.ContainsKey("USER_DEBTS"))
                {
                    totalDebts = JsonConvert.DeserializeObject<List<Deuda>>(Intent.Extras.GetString("USER_DEBTS"));
                }

                if (extras.ContainsKey(AMOUNT))
                {
                    totalAmountToPay = Intent.Extras.GetString(AMOUNT);
                }

                if (extras.ContainsKey("SUPPLY_NUMBER"))
                {
                    supplyNumber = Intent.Extras.GetString("SUPPLY_NUMBER");
                }

                if (extras.ContainsKey("SUPPLY_ADDRESS"))
                {
                    supplyAddress = Intent.Extras.GetString("SUPPLY_ADDRESS");
                }

                if (extras.ContainsKey("SUPPLY_MUNICIPALITY"))
                {
                    supplyMunicipality = Intent.Extras.GetString("SUPPLY_MUNICIPALITY");
                }
            }
        }

        private void ExecuteGetPaymentMethodsTask()
        {
            paymentMethodPresenter.GetPaymentMethod(supplyNumber, supplyAddress, supplyMunicipality, totalDebts);
        }

        /// <summary>
        /// For 3 debts, the counter reads "3 " followed by the debts_to_pay_debt string in lower
        /// case.
        /// </summary>
        public void ShowPaymentMethodSuccess(int totalDebtsToPay)
        {
            countSelectedElementsTextView.Text = totalDebtsToPay.ToString() + " " + Resources.GetString(Resource.String.debts_to_pay_debt).ToLower();
            selectorchannelpayLinearLayout.Visibility = ViewStates.Visible;
            totalPaymentRelativeLayout.Visibility = ViewStates.Visible;
        }

        public void GetDebtsError()
        {
            genericError.Visibility = ViewStates.Visible;
        }

        public void SetSupplyContent(string numberSupply, string addressSupply)
        {
            supplyUserAddressTextView.Text = addressSupply;
            supplyClientNumberTextView.Text = numberSupply;
            supplyInfoCardView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Hides the error view first, so a successful retry clears an earlier failure, then fills
        /// the list, the counter and the total.
        /// </summary>
        public void GetPaymentMethodSuccess(List<Url> urls, int totalDebtsToPay)
        {
            genericError.Visibility = ViewStates.Gone;
            SetUpAdapter(urls);
            ShowPaymentMethodSuccess(totalDebtsToPay);
            SetTotalAmountToPay();
        }

        private void SetTotalAmountToPay()
        {
            // Builds the label from the total_value string, ": $" and the amount as formatted by
            // ValidationUtility.FormattedAmount.
            totalamounttopayTextView.Text = Resources.GetString(Resource.String.total_value) + ": $" + ValidationUtility.FormattedAmount(totalAmountToPay.ToString());
        }

        /// <summary>
        /// Load failures reuse the generic error view, whose retry button repeats the fetch.
        /// </summary>
        public void GetPaymentMethodError()
        {
            GetDebtsError();
        }

        /// <summary>
        /// The selected Url travels as JSON and the cart id under PAYMENT_METHOD. The USER_DEBTS
        /// key carries totalAmountToPay, and the supply fields pass through unchanged.
        /// </summary>
        public void OnClickPaymentMethod()
        {
            Intent intent = new Intent(this, typeof(Payment.PaymentGateway.PaymentGatewayActivity));
            intent.PutExtra("PAYMENT_METHOD_URL", JsonConvert.SerializeObject(urlItem).ToString());
            intent.PutExtra("PAYMENT_METHOD", Idcart);
            intent.PutExtra("USER_DEBTS", totalAmountToPay);
            intent.PutExtra("SUPPLY_NUMBER", supplyNumber);
            intent.PutExtra("SUPPLY_ADDRESS", supplyAddress);
            intent.PutExtra("SUPPLY_MUNICIPALITY", supplyMunicipality);

            StartActivity(intent);
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        private void SetUpAdapter(List<Url> urlList)
        {
            // A new list wrapper and adapter are built on every success, so a retry replaces the
            // rows instead of appending to them. The loop variable hides the urlItem field, which
            // is not changed here.
            paymentMethodListAdapter = new GenericRecyclerListAdapter<Url>(this);

            foreach (Url urlItem in urlList)
            {
                paymentMethodListAdapter.Add(urlItem);
            }

            recyclerviewAdapter = new PaymentMethodRecyclerAdapter(paymentMethodListAdapter, paymentMethodPresenter);
            paymentmethodlistRecyclerView.SetAdapter(recyclerviewAdapter);
        }

        /// <summary>
        /// Called through PaymentMethodPresenter.PrepareTotalAmountForPaymentMethods when a radio
        /// button is tapped; a later tap overwrites the earlier selection.
        /// </summary>
        public void UpdateSelectedPaymentMethod(Url urlToPay, string idcart)
        {
            urlItem = urlToPay;
            Idcart = idcart;
            EnablePaymentButton();
        }

        /// <summary>
        /// In this file the pay button is enabled only here, after a selection, and it gets the
        /// primary button background and white text.
        /// </summary>
        private void EnablePaymentButton()
        {
            gotogatewaypayButton.Enabled = true;
            gotogatewaypayButton.Background = GetDrawable(Resource.Drawable.button_primary_states);
            gotogatewaypayButton.SetTextColor(GetColorStateList(Resource.Color.white));
        }

        protected override void OnDestroy()
        {
            // The presenter drops its view reference here, so a fetch that finishes after the
            // activity is destroyed no longer calls into it.
            paymentMethodPresenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
