/*
 * Shows the payment-method step for debts chosen on the previous screen. GetExtras reads the debts
 * as JSON and the amount as a string from the Intent, then the presenter is asked for payment
 * methods for those debts. The presenter reports back through the IPaymentMethod members: supply
 * details, the method list with a debt count, errors, and the loading dialog.
 * UpdateSelectedPaymentMethod stores the picked method and cart id and enables the pay button.
 * That button opens PaymentGatewayActivity with the selection, the amount and the session email.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;

using Data.models.Response.Payment_method.Retrieve;
using Data.models.Session;
using Common.functions;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentGateway;
using QuavaTia.Droid.Modules.Utils;

using Newtonsoft.Json;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.PaymentMethods
{
    /// <summary>
    /// Portrait only, and the activity handles orientation and screen-size changes itself, so it is
    /// not recreated and the fetched list is not requested again.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentMethodActivity : BaseActivity, IPaymentMethod
    {
        #region variables

        #region UI
        private LinearLayout backLinearLayout;
        private TextView titleTextView;
        private CardView supplyInfoCadView;
        private TextView supplyUserAddressTextView;
        private TextView supplyClientNumberTextView;
        /// <summary>
        /// Intent extra key whose value is the selected debts serialized as a JSON list of Deuda.
        /// </summary>
        public const string DEBTS_BODY = "BODY";

        /// <summary>
        /// Filled only from the DEBTS_BODY extra; stays null if that extra is absent and is passed
        /// as-is to the presenter.
        /// </summary>
        private List<Deuda> totalDebts;
        /// <summary>
        /// Kept as the raw string from the AMOUNT extra: formatted for display, but forwarded
        /// unformatted to the gateway screen.
        /// </summary>
        private string totalAmountToPay;
        public const string AMOUNT = "AMOUNT";

        private LinearLayout selectorchannelpayLinearLayout;
        private RecyclerView paymentmethodlistRecyclerView;
        private GenericRecyclerListAdapter<Url> paymentMethodListAdapter;
        RecyclerView.LayoutManager recyclerviewLayoutManger;
        RecyclerView.Adapter recyclerviewAdapter;

        private TextView totalamounttopayTextView;
        private TextView countSelectedElementsTextView;
        private RelativeLayout totalPaymentRelativeLayout;
        /// <summary>
        /// Together with idCartToPay, set only by UpdateSelectedPaymentMethod and read when the pay
        /// button is tapped.
        /// </summary>
        private Url urlItem;
        private string idCartToPay;
        private Button gotogatewaypayButton;

        private LinearLayout genericError;
        private Button genericErrorRetryButton;

        private LoadingDialog loadingDialog;
        private PaymentMethodPresenter paymentMethodPresenter;
        #endregion
        #endregion

        public override int ProvideLayoutId() => Resource.Layout.activity_paymentmethod;

        /// <summary>
        /// The order matters: views must be found before events attach to them, and extras must be
        /// read before the fetch, because the presenter receives totalDebts.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());

            loadingDialog = new LoadingDialog(this);
            // The presenter gets this activity as its view and is released in OnDestroy.
            paymentMethodPresenter = new PaymentMethodPresenter(this);

            FindViews();
            SetTitle();
            SetEvents();
            GetExtras();
            ExecuteGetPaymentMethodsTask();
            AdobeHelper.TrackPaymentPrivateZoneStep3(true, "app:co:payment:payment:step3");

        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Pago - Seleccionar método de pago");
        }

        private void FindViews()
        {
            //Toolbar
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.layout_header_title_left_navigation);
            titleTextView = FindViewById<TextView>(Resource.Id.tv_header_title);
            //Supply header
            supplyInfoCadView = FindViewById<CardView>(Resource.Id.cv_supply_info);
            supplyUserAddressTextView = FindViewById<TextView>(Resource.Id.tv_supply_user_addres);
            supplyClientNumberTextView = FindViewById<TextView>(Resource.Id.tv_supply_user_client_number);
            //selector de forma de pago
            selectorchannelpayLinearLayout = FindViewById<LinearLayout>(Resource.Id.ll_selectorchannelpay);
            paymentmethodlistRecyclerView = FindViewById<RecyclerView>(Resource.Id.rv_paymentmethodlist);
            // Vertical list, not reversed, so methods appear top to bottom in list order.
            recyclerviewLayoutManger = new LinearLayoutManager(this, RecyclerView.Vertical, false);
            paymentmethodlistRecyclerView.SetLayoutManager(recyclerviewLayoutManger);
            //View generic error
            genericError = FindViewById<LinearLayout>(Resource.Id.ll_generic_error);
            genericErrorRetryButton = FindViewById<Button>(Resource.Id.btn_retry);
            //Valor total a pagar
            totalPaymentRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.rl_total_to_pay);
            totalamounttopayTextView = FindViewById<TextView>(Resource.Id.tv_total_to_pay);
            countSelectedElementsTextView = FindViewById<TextView>(Resource.Id.tv_number_of_invoices_selected);
            gotogatewaypayButton = FindViewById<Button>(Resource.Id.btn_detail_invoice);
        }

        private void SetTitle()
        {
            backLinearLayout.Visibility = ViewStates.Visible;
            titleTextView.Text = Resources.GetString(Resource.String.paymentmethod_toolbartitle_gotopayment);
        }

        private void SetEvents()
        {
            backLinearLayout.Click += (o, e) =>
            {
                OnBackPressed();
            };
            // Retry sends the same request again with the debts already stored from the extras.
            genericErrorRetryButton.Click += (o, e) =>
            {
                ExecuteGetPaymentMethodsTask();
            };
            gotogatewaypayButton.Click += (o, e) =>
            {
                OnClickPaymentMethod();
            };
            // Tapping the selected-count label returns to the previous screen, like the back
            // arrow.
            countSelectedElementsTextView.Click += (o, e) =>
            {
                OnBackPressed();
            };
        }

        private void GetExtras()
        {
            // The selected debts are received from the previous screen
            Bundle extras = Intent.Extras;

            // Either key may be missing; the matching field then keeps its current value.
            if (extras != null)
            {
                if (extras.ContainsKey(DEBTS_BODY))
                {
                    totalDebts = JsonConvert.DeserializeObject<List<Deuda>>(Intent.Extras.GetString(DEBTS_BODY));
                }

                if (extras.ContainsKey(AMOUNT))
                {
                    totalAmountToPay = Intent.Extras.GetString(AMOUNT);
                }
            }
        }

        private void ExecuteGetPaymentMethodsTask()
        {
            paymentMethodPresenter.GetPaymentMethod(totalDebts);
        }

        private void ShowPaymentMethodSuccess(int totalDebtsToPay)
        {
            // The count goes before the lowercased resource text, e.g. 3 debts gives "3 " followed
            // by that text in lowercase.
            countSelectedElementsTextView.Text = totalDebtsToPay.ToString() + " " + Resources.GetString(Resource.String.all_toolbaist_mycontracting_go_summaryandpay).ToLower();
            // A chained assignment that makes the method selector and the total panel visible
            // together.
            selectorchannelpayLinearLayout.Visibility = totalPaymentRelativeLayout.Visibility = ViewStates.Visible;
        }

        #region IPaymentMethod members
        /// <summary>
        /// Shows the same generic error view as ShowPaymentMethodError, so both failures look alike
        /// to the user.
        /// </summary>
        public void GetDebtsError()
        {
            genericError.Visibility = ViewStates.Visible;
        }

        public void SetSupplyContent(string numberSupply, string addressSupply)
        {
            supplyUserAddressTextView.Text = addressSupply;
            supplyClientNumberTextView.Text = numberSupply;
            supplyInfoCadView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Success builds the list first, then shows the count and panels, then writes the total
        /// from the amount read in GetExtras.
        /// </summary>
        public void SetPaymentMethodSuccess(List<Url> urlList, int totalDebtsToPay)
        {
            SetUpAdapter(urlList);
            ShowPaymentMethodSuccess(totalDebtsToPay);
            SetTotalAmountToPay();
        }

        private void SetTotalAmountToPay()
        {
            // Text is the total label, then ": $", then the amount after
            // ValidationUtility.FormattedAmount.
            totalamounttopayTextView.Text = Resources.GetString(Resource.String.summaryandpay_label_payment_total) + ": $" + ValidationUtility.FormattedAmount(totalAmountToPay.ToString());
        }

        public void ShowPaymentMethodError()
        {
            genericError.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Sends the analytics event and Adobe click tracking before starting the gateway activity.
        /// </summary>
        public void OnClickPaymentMethod()
        {
            // analytics
            SendAnalyticsEvent("Pago", "Tap", "Continuar a pasarela PSE");

            // The email sent to the gateway comes from the first UserSession stored in Realm.
            UserSession session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            AdobeHelper.TrackPaymentPrivateZoneClickPagar(true, "clickPagar");

            Intent paymentGatewayIntent = new Intent(this, typeof(PaymentGatewayActivity));

            // The selected Url is sent as JSON; the cart id goes under the PAYMENT_METHOD key.
            paymentGatewayIntent.PutExtra("PAYMENT_METHOD_URL", JsonConvert.SerializeObject(urlItem));
            paymentGatewayIntent.PutExtra("PAYMENT_METHOD", idCartToPay);
            // The amount goes as the same unformatted string that came in.
            paymentGatewayIntent.PutExtra("USER_DEBTS", totalAmountToPay);
            paymentGatewayIntent.PutExtra("USER_EMAIL", session.userData.Email);

            StartActivity(paymentGatewayIntent);
        }

        /// <summary>
        /// Each call builds a new adapter from urlList and replaces the one on the RecyclerView, so
        /// a repeated success does not append duplicates.
        /// </summary>
        private void SetUpAdapter(List<Url> urlList)
        {

            paymentMethodListAdapter = new GenericRecyclerListAdapter<Url>(this);

            foreach (Url url in urlList)
            {
                paymentMethodListAdapter.Add(url);
            }

            // The row adapter receives the presenter as well as the items.
            recyclerviewAdapter = new Adapter.PaymentMethodRecyclerAdapter(paymentMethodListAdapter, paymentMethodPresenter);
            paymentmethodlistRecyclerView.SetAdapter(recyclerviewAdapter);
        }

        /// <summary>
        /// A later selection overwrites the earlier one; only the last method and cart id are sent.
        /// </summary>
        public void UpdateSelectedPaymentMethod(Url urlItem, string idCart)
        {
            this.urlItem = urlItem;
            idCartToPay = idCart;
            EnablePaymentButton();
        }

        /// <summary>
        /// Marks the button as active by enabling it, setting the gradient background and making
        /// its text white.
        /// </summary>
        private void EnablePaymentButton()
        {
            gotogatewaypayButton.Enabled = true;
            gotogatewaypayButton.Background = GetDrawable(Resource.Drawable.button_gradient_background);
            gotogatewaypayButton.SetTextColor(GetColorStateList(Resource.Color.white));
        }
        #endregion

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        /// <summary>
        /// The presenter is released before the base teardown runs.
        /// </summary>
        protected override void OnDestroy()
        {
            paymentMethodPresenter.OnDestroy();
            base.OnDestroy();
        }
    }
}
