/*
 * Acts as the view of OpenInvoicePresenter for the payment coupon screen. OnCreate shows the
 * loading dialog and asks the presenter for the debt data. setupRecycler and the four Show error
 * methods are the possible outcomes of that load, and each one hides the dialog. The recycler
 * adapter reports checkbox changes through listen, which keeps selectedItems; the presenter can
 * read that list through GetCurrentSelectedItems. Download and share are handed to the presenter,
 * while PresentInvoiceDocument, ShareInvoiceAsync and BillingOnline open a local PDF or an online
 * URL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Response.Debt.Retrieve;
using Data.models.Response.Document.Oh.Retrieve;
using Data.models.Response.Payment_method.Create;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Home.OpenInvoice
{
    /// <summary>
    /// Payment coupon: the open services of the principal supply are listed to tick; generating
    /// the coupon creates a payment receipt with its barcode, which can then be downloaded or
    /// shared. Error states cover no debt, an older debt, a request that cannot be processed and
    /// debts that must be paid on the website. Portrait only.
    /// </summary>
    [Activity(Label = "OpenInvoiceActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OpenInvoiceActivity : BaseActivity, IOpenInvoiceView, IRecyclerListener
    {
        private OpenInvoicePresenter presenter;
        private LoadingDialog loadingDialog;
        /// <summary>
        /// The same list instance is returned by GetCurrentSelectedItems, so readers see later
        /// ticks and unticks rather than a snapshot.
        /// </summary>
        private readonly List<GetDebtsByServiceList> selectedItems = new List<GetDebtsByServiceList>();

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout mainItemsLinearLayout;
        private RecyclerView servicesRecyclerView;
        private Button createPaymentBtn;
        private LinearLayout openInvoiceSuccessfulLayout;
        private TextView barcodeDocumentTypeTextView;
        private TextView barcodeBillNumberTextView;
        private TextView barcodeValueTextView;
        private TextView barcodeReferenceTextView;
        private Button downloadButton;
        private Button shareButton;
        private LinearLayout openInvoiceEmptyLayout;
        private LinearLayout openInvoiceOldDebtLayout;
        private LinearLayout openInvoiceCantProcessLayout;
        private LinearLayout openInvoiceWebsiteErrorLayout;
        private Button websiteButton;

        public override int ProvideLayoutId() => Resource.Layout.activity_open_invoice;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            // The dialog must exist before ShowLoading is called below.
            loadingDialog = new LoadingDialog(this);
            presenter = new OpenInvoicePresenter(this);
            FindViews();
            SetEvents();
            ShowLoading();
            // Called last, after the views are found, because every outcome writes to those
            // fields.
            presenter.GetDebtData();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Generar cupón de pago");
        }

        private void FindViews()
        {
            titleTextView = FindViewById<TextView>(Resource.Id.openInvoiceTitle);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            mainItemsLinearLayout = FindViewById<LinearLayout>(Resource.Id.mainItemsLinearLayout);
            servicesRecyclerView = FindViewById<RecyclerView>(Resource.Id.servicesRecyclerView);
            createPaymentBtn = FindViewById<Button>(Resource.Id.createPaymentBtn);
            openInvoiceSuccessfulLayout = FindViewById<LinearLayout>(Resource.Id.openInvoiceSuccessfulLayout);
            barcodeDocumentTypeTextView = FindViewById<TextView>(Resource.Id.barcodeDocumentTypeTextView);
            barcodeBillNumberTextView = FindViewById<TextView>(Resource.Id.barcodeBillNumberTextView);
            barcodeValueTextView = FindViewById<TextView>(Resource.Id.barcodeValueTextView);
            barcodeReferenceTextView = FindViewById<TextView>(Resource.Id.barcodeReferenceTextView);
            downloadButton = FindViewById<Button>(Resource.Id.textDownloadInvoice);
            shareButton = FindViewById<Button>(Resource.Id.textShareInvoice);
            openInvoiceEmptyLayout = FindViewById<LinearLayout>(Resource.Id.openInvoiceEmptyLayout);
            openInvoiceOldDebtLayout = FindViewById<LinearLayout>(Resource.Id.openInvoiceOldDebtLayout);
            openInvoiceCantProcessLayout = FindViewById<LinearLayout>(Resource.Id.openInvoiceCantProcessLayout);
            openInvoiceWebsiteErrorLayout = FindViewById<LinearLayout>(Resource.Id.openInvoiceWebsiteErrorLayout);
            websiteButton = FindViewById<Button>(Resource.Id.websiteButton);

            titleTextView.Text = GetString(Resource.String.home_debts_card_open_invoice);
            backLinearLayout.Visibility = ViewStates.Visible;
            // A vertical list, not reversed.
            servicesRecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
        }

        private void SetEvents()
        {
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            createPaymentBtn.Click += (sender, e) => CreatePaymentInvoice();
            // The async lambdas make these handlers async void; the presenter's task is awaited
            // inside them.
            downloadButton.Click += async (sender, e) => await presenter.OnDownloadButtonClickedAsync();
            shareButton.Click += async (sender, e) => await presenter.OnShareButtonCickedAsync();
            // Opens the URL held in a string resource with whatever app handles ACTION_VIEW.
            websiteButton.Click += (sender, e) => StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.open_invoice_web_url))));
            // The back buttons of the five result and error layouts all go home through
            // NavigateToResume, unlike the title bar's back, which goes through the presenter.
            foreach (var backId in new[] { Resource.Id.openInvoiceEmptyBackBtn, Resource.Id.oldDebtBackBtn, Resource.Id.cantProcessBackBtn, Resource.Id.websiteErrorBackBtn, Resource.Id.successBackBtn })
            {
                FindViewById<Button>(backId).Click += (sender, e) => NavigateToResume();
            }
        }

        public void ShowLoading()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoading()
        {
            loadingDialog.HideDialog();
        }

        public void setupRecycler(List<GetDebtsByServiceList> list)
        {
            HideLoading();
            // The selection is cleared whenever the list is rebuilt, and the button is disabled to
            // match, so ticks from an earlier list cannot enable it.
            selectedItems.Clear();
            var items = new OpenInvoiceAdapter<GetDebtsByServiceList>(this);
            items.AddRange(list);
            // The supply code comes from the first SupplyPrincipal stored in Realm. If there is
            // none, the adapter gets a null code.
            var supply = DataManager.RealmInstance.All<Data.models.Home.SupplyPrincipal>().FirstOrDefault();
            servicesRecyclerView.SetAdapter(new OpenInvoiceRecyclerAdapter(items, supply?.CodigoSuministro, this));
            createPaymentBtn.Enabled = false;
            ShowMainItems();
        }

        /// <summary>
        /// Keeps the ticked services; the coupon can be created once one is ticked.
        /// </summary>
        public void listen(GetDebtsByServiceList item, CheckBox view)
        {
            // The Contains check stops a repeated checked event from adding an item twice, and
            // Remove on an absent item does nothing. For example, tick A and B gives Count 2 and
            // the button enabled; untick both gives Count 0 and the button disabled.
            if (view.Checked)
            {
                if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                }
            }
            else
            {
                selectedItems.Remove(item);
            }
            createPaymentBtn.Enabled = selectedItems.Count > 0;
        }

        public List<GetDebtsByServiceList> GetCurrentSelectedItems() => selectedItems;

        /// <summary>
        /// The case is filed with the selection before the receipt is created from it.
        /// </summary>
        public async void CreatePaymentInvoice()
        {
            // The analytics event is sent before any work begins.
            SendAnalyticsEvent("Generar cupón de pago", "Tap", "Generar cupón");
            ShowLoading();
            // Sequential: the receipt is requested only after the case call has completed. The
            // dialog is hidden after both have finished.
            await presenter.CreateSalesforeceCase();
            await presenter.CreateReceipt();
            HideLoading();
        }

        public void ShowSuccess()
        {
            openInvoiceSuccessfulLayout.Visibility = ViewStates.Visible;
        }

        public void HideSuccess()
        {
            openInvoiceSuccessfulLayout.Visibility = ViewStates.Gone;
        }

        public void ShowMainItems()
        {
            mainItemsLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideMainItems()
        {
            mainItemsLinearLayout.Visibility = ViewStates.Gone;
        }

        public void SetupPaymentCreationResult(Barcode barcode)
        {
            barcodeDocumentTypeTextView.Text = barcode.DocumentType;
            barcodeBillNumberTextView.Text = barcode.BillNumber;
            // The amount is shown with currency symbols by ValidationUtility.
            barcodeValueTextView.Text = ValidationUtility.ReturnFormattedAmountWithSymbols(barcode.InvoiceValue);
            barcodeReferenceTextView.Text = barcode.Id_8020;
        }

        public void ShowNoDebt()
        {
            // Each error layout hides the dialog itself, because it can arrive in place of
            // setupRecycler.
            HideLoading();
            openInvoiceEmptyLayout.Visibility = ViewStates.Visible;
        }

        public void ShowPreviousDebt()
        {
            HideLoading();
            openInvoiceOldDebtLayout.Visibility = ViewStates.Visible;
        }

        public void ShowCantProcessError()
        {
            HideLoading();
            openInvoiceCantProcessLayout.Visibility = ViewStates.Visible;
        }

        public void ShowGoToWebsiteError()
        {
            HideLoading();
            openInvoiceWebsiteErrorLayout.Visibility = ViewStates.Visible;
        }

        public void NavigateBack()
        {
            // Finishes only this activity, returning to whatever started it. NavigateToResume
            // instead brings HomeActivity forward with ClearTop.
            Finish();
        }

        private void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void PresentInvoiceDocument(string filename)
        {
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("file://" + filename)));
        }

        public void ShareInvoiceAsync(string filename)
        {
            var share = new Intent(Intent.ActionSend);
            // Sent as a PDF stream, with a chooser titled by a string resource.
            share.SetType("application/pdf");
            share.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse("file://" + filename));
            StartActivity(Intent.CreateChooser(share, GetString(Resource.String.app4_share_invoice_text)));
        }

        /// <summary>
        /// Without a stored URL the receipt is asked for by its document key; its online address
        /// is then opened.
        /// </summary>
        public async Task BillingOnline(string idKeyPDF)
        {
            ShowLoading();
            ServiceResponse response = await BusinessBase<DocumentBusinessFacade>.Instance.BillingOnline(idKeyPDF);
            HideLoading();
            var body = (response.ResponseBody as BillingOnlineResponseCOL_Faro)?.Body;
            // Opens the receipt only when the call succeeded, the result code is "0" and Purl
            // contains "http". Anything else, including a body of another type (the as cast gives
            // null), shows the cannot-process layout. For example, code "1" leads to the error.
            if (response.Success && body?.CodigoResultado == "0" && body.Purl != null && body.Purl.Contains("http"))
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(body.Purl)));
            }
            else
            {
                ShowCantProcessError();
            }
        }

        protected override void OnDestroy()
        {
            // The presenter and dialog are released before the base teardown.
            presenter.OnDestroy();
            loadingDialog.OnDestroy();
            base.OnDestroy();
        }
    }
}
