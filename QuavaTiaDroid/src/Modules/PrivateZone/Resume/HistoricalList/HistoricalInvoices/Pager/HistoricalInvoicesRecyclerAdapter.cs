/*
 * Shows one row per historical invoice (issue date, amount, due date) with a button that fetches
 * the invoice's PDF link and opens it in an external viewer. Rows come from Mitems, whose context
 * is also used for the loading dialog and for starting activities. OnCreateViewHolder looks up the
 * row views once per holder, and OnBindViewHolder fills them and rewires the button so a tap calls
 * GetBill for that row's issue date. GetBill, BillingOnline and GetBillExpress share one pattern:
 * show the shared loading dialog, call a business facade, hide the dialog and stop on any failed
 * check, otherwise open the returned URL and then call CallDefaultRequest. CallDefaultRequest
 * files a new case built from the user session and principal supply stored in Realm.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bussiness.Facade;
using Common.functions;
using Data.models.Request.Case.Create;
using Data.models.Response.Invoice.Retrieve;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.HistoricalList.HistoricalInvoices.Pager
{
    public class HistoricalInvoicesRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Item source for the list; its Count drives ItemCount and its context is reused by the
        /// constructor.
        /// </summary>
        HistoricalListAdapter<GetHistoricalInvoicesListaFacturaFaro> Mitems;
        Context context;
        /// <summary>
        /// One dialog shared by all three fetch methods; each of their exit paths hides it again.
        /// </summary>
        LoadingDialog loadingDialog;
        /// <summary>
        /// Supply number sent with every GetBill call started from a row tap.
        /// </summary>
        string supplyNumber;

        /// <summary>
        /// The context is taken from Mitems, so the loading dialog and the intents started later
        /// run against the list's context.
        /// </summary>
        public HistoricalInvoicesRecyclerAdapter(HistoricalListAdapter<GetHistoricalInvoicesListaFacturaFaro> Mitems, string supplyNumber)
        {
            this.Mitems = Mitems;
            context = Mitems.context;
            loadingDialog = new LoadingDialog(context);
            this.supplyNumber = supplyNumber;
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// Caches the looked-up row views so FindViewById runs once per holder, not on every bind.
        /// mInvoiceClickHandler keeps the attached delegate so a later bind can detach it.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public TextView mtxtDate { get; set; }
            public TextView mtxtAmount { get; set; }
            public TextView mtxtExpirationDate { get; set; }
            public ImageButton mbuttonInvoice { get; set; }
            public EventHandler mInvoiceClickHandler { get; set; }
            
            public MyView(View view) : base(view) { }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView attaches the row itself.
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.itemHistoricalFaroPager, parent, false);

            TextView txtDate = itemView.FindViewById<TextView>(Resource.Id.txt_date_invoices);
            TextView txtAmount = itemView.FindViewById<TextView>(Resource.Id.txt_amount);
            TextView txExpirationDate = itemView.FindViewById<TextView>(Resource.Id.txt_expiration_date);
            ImageButton buttonInvoice = itemView.FindViewById<ImageButton>(Resource.Id.button_invoices);

            MyView view = new MyView(itemView)
            {
                mtxtDate = txtDate,
                mtxtAmount = txtAmount,
                mbuttonInvoice = buttonInvoice,
                mtxtExpirationDate = txExpirationDate
            };
            return view;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView myholder = holder as MyView;
            // The issue date is parsed from its stored string and shown with day and month only.
            myholder.mtxtDate.Text = ValidationUtility.FormatDateToStringOnlyDaysAndMonths(ValidationUtility.FormatStringToDate(Mitems[position].FechaExpedicion));
            // Raw amounts of ten or more characters are truncated after formatting: the first nine
            // characters of the formatted text plus "...". For example, a raw "1234567890" shows
            // nine formatted characters followed by "...". Substring(0, 9) needs the formatted
            // text to have at least nine characters.
            if (Mitems[position].TotalDocumento.Length >= 10) 
            {
                string amountSymbol = ValidationUtility.ReturnFormattedAmountWithSymbolsOther(Mitems[position].TotalDocumento);
                myholder.mtxtAmount.Text = amountSymbol.Substring(0, 9) + "...";
            }
            else 
            {
                myholder.mtxtAmount.Text = ValidationUtility.ReturnFormattedAmountWithSymbolsOther(Mitems[position].TotalDocumento);
            }

            // Unlike the issue date, the due date is first normalised to the general string format
            // before it is parsed and shown as day and month.
            myholder.mtxtExpirationDate.Text =
                ValidationUtility.FormatDateToStringOnlyDaysAndMonths(
                    ValidationUtility.FormatStringToDate(ValidationUtility.FormatDateStringToGeneralFormatString(Mitems[position].FechaVencimiento)));

            // Holders are recycled, so the delegate from the previous bind is removed before the
            // new one is added. Without this, a single tap would run GetBill once for every
            // earlier bind of the holder.
            if (myholder.mInvoiceClickHandler != null)
            {
                myholder.mbuttonInvoice.Click -= myholder.mInvoiceClickHandler;
            }
            // The lambda captures this bind's position and holder, so it requests the bill for the
            // issue date of the row shown at bind time.
            myholder.mInvoiceClickHandler = async (a, b) =>
            {
                await GetBill(Mitems[position].FechaExpedicion, supplyNumber);
                
                if (position != 0)
                {
                    myholder.mbuttonInvoice.Enabled = false;
                    myholder.mbuttonInvoice.Enabled = true;
                }

            };
            myholder.mbuttonInvoice.Click += myholder.mInvoiceClickHandler;
        }

        public override int ItemCount => Mitems.Count;

        /// <summary>
        /// dateCut must be in dd/MM/yyyy form or ParseExact throws. It is rewritten into the limit
        /// date string the facade takes: 05/03/2023 parses to midnight and becomes
        /// "2023-03-05T12:00:00Z", since hh renders midnight as 12 and T and Z are copied
        /// literally.
        /// </summary>
        public async Task GetBill(string dateCut, string numberSupply)
        {
            loadingDialog.ShowDialog();
            
            string limitDate = DateTime.ParseExact(dateCut, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-ddThh:mm:ssZ");
            
            var serviceResult = await Bussiness.Base.BusinessBase<InvoiceBusinessFacade>.Instance.GetBill(limitDate, numberSupply);
            
            // The SSL exception manager sees the result first. A true return means it dealt with
            // the response, so the method stops without showing an error.
            if (await App.SSLExceptionManager.SSLExceptionManagerCore
                .RetrieveResponse(serviceResult, false))
            {
                loadingDialog.HideDialog();
                return;
            }

            // The generic error is shown only when the service reports failure; every later exit
            // returns silently.
            if (!serviceResult.Success)
            {
                loadingDialog.HideDialog();
                loadingDialog.ShowGenericError(context);
                return;
            }

            // This is an exact type check, so a subclass of GetBillResponse is also rejected here.
            if (serviceResult.ResponseBody.GetType() != typeof(GetBillResponse))
            {
                loadingDialog.HideDialog();
                return;
            }

            GetBillResponse response = (GetBillResponse)serviceResult.ResponseBody;
            // Only the first invoice in the list is used; a null or empty list opens nothing.
            if (response.Body.ListaFacturas == null || response.Body.ListaFacturas.Count == 0)
            {
                loadingDialog.HideDialog();
                return;
            }

            string urlPath = response.Body.ListaFacturas[0].EnlacePDF;
            
            // The link only has to contain "http" somewhere; anything else is dropped without a
            // message.
            if (!urlPath.Contains("http"))
            {
                loadingDialog.HideDialog();
                return;
            }

            // ACTION_VIEW lets whichever installed app handles the URI open the PDF link.
            var uri = Android.Net.Uri.Parse(urlPath);
            var intent = new Intent(Intent.ActionView, uri);
            context.StartActivity(intent);

            loadingDialog.HideDialog();
            // The case is filed only after a link was actually opened. CallDefaultRequest is async
            // void, so this method does not wait for it.
            CallDefaultRequest();
        }

        /// <summary>
        /// Requests with the fixed key "IdKey" and opens Purl only when CodigoResultado is "0" and
        /// Purl is not null. Every other outcome just hides the dialog.
        /// </summary>
        public async Task BillingOnline()
        {
            loadingDialog.ShowDialog();

            var serviceResult = await Bussiness.Base.BusinessBase<DocumentBusinessFacade>.Instance.BillingOnline("IdKey");

            if (serviceResult.Success)
            {

                var responseBody = serviceResult.ResponseBody as Data.models.Response.Document.Oh.Retrieve.BillingOnlineResponseCOL_Faro;

                if (responseBody?.Body?.CodigoResultado == "0" && responseBody != null)
                {
                    if (responseBody.Body?.Purl != null)
                    {
                        var urlPath = responseBody?.Body?.Purl;
                        loadingDialog.HideDialog();
                        if (!urlPath.Contains("http"))
                        {
                            loadingDialog.HideDialog();
                            return;
                        }
                        var uri = Android.Net.Uri.Parse(urlPath);
                        var intent = new Intent(Intent.ActionView, uri);
                        context.StartActivity(intent);
                        loadingDialog.HideDialog();
                        CallDefaultRequest();

                        return;
                    }
                }
            }

            loadingDialog.HideDialog();
        }

        /// <summary>
        /// Same flow as GetBill without the SSL manager step or any user-facing error. Any
        /// exception is caught, hides the dialog and is written to the console.
        /// </summary>
        public async Task GetBillExpress(string billNumber, string supplyNumber)
        {
            try
            {
                loadingDialog.ShowDialog();
                
                var serviceResult = await Bussiness.Base.BusinessBase<InvoiceBusinessFacade>.Instance.GetExpressInvoice(billNumber, supplyNumber);
                
                if (!serviceResult.Success)
                {
                    loadingDialog.HideDialog();
                    return;
                }

                if (serviceResult.ResponseBody.GetType() != typeof(GetExpressInvoiceResponse))
                {
                    loadingDialog.HideDialog();
                    return;
                }

                GetExpressInvoiceResponse response = (GetExpressInvoiceResponse)serviceResult.ResponseBody;
                // A null or empty URL ends the flow before the "http" check.
                if (string.IsNullOrEmpty(response.Body.URL))
                {
                    loadingDialog.HideDialog();
                    return;
                }

                string urlPath = response.Body.URL;
                if (!urlPath.Contains("http"))
                {
                    loadingDialog.HideDialog();
                    return;
                }

                var uri = Android.Net.Uri.Parse(urlPath);
                var intent = new Intent(Intent.ActionView, uri);
                context.StartActivity(intent);

                loadingDialog.HideDialog();
                CallDefaultRequest();
            }
            catch (System.Exception ex)
            {
                loadingDialog.HideDialog();
                Console.WriteLine("GetBillExpress Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a new case from the first UserSession and the first SupplyPrincipal stored in
        /// Realm. Both must exist, because their members are read without null checks. Null or
        /// empty user and supply fields are sent as empty strings.
        /// </summary>
        public async void CallDefaultRequest()
        {
            var dbUser = DataManager.RealmInstance.All<Data.models.Session.UserSession>().FirstOrDefault();
            var dbSupply = DataManager.RealmInstance.All<Data.models.Home.SupplyPrincipal>().FirstOrDefault();

            // Codes, types and the token are fixed literals; only the personal, contact and supply
            // fields come from Realm.
            var newCaseBody = new NewCaseBody
            {
                CodigoEmpresa = "8",
                Nombre = string.IsNullOrEmpty(dbUser.userData.Nombre) ? string.Empty : dbUser.userData.Nombre,
                SegundoNombre = string.IsNullOrEmpty(dbUser.userData.SegundoNombre) ? string.Empty : dbUser.userData.SegundoNombre,
                ApellidoPaterno = string.IsNullOrEmpty(dbUser.userData.ApellidoPaterno) ? string.Empty : dbUser.userData.ApellidoPaterno,
                ApellidoMaterno = string.IsNullOrEmpty(dbUser.userData.ApellidoMaterno) ? string.Empty : dbUser.userData.ApellidoMaterno,
                TelefonoPrincipal = string.IsNullOrEmpty(dbUser.userData.TelefonoPrincipal) ? string.Empty : dbUser.userData.TelefonoPrincipal,
                TelefonoSecundario = string.IsNullOrEmpty(dbUser.userData.TelefonoSecundario) ? string.Empty : dbUser.userData.TelefonoSecundario,
                Direccion = string.IsNullOrEmpty(dbSupply.Direccion) ? string.Empty : dbSupply.Direccion,
                Nota = "Visualización Digital PDF: " + dbSupply.CodigoSuministro,
                Email = string.IsNullOrEmpty(dbUser.userData.Email) ? string.Empty : dbUser.userData.Email,
                TipoSolicitud = "MOT006",
                SolicitudSubTipo = "SUBMOT_327",
                NumeroSuministro = dbSupply.CodigoSuministro,
                CodigoMunicipio = dbSupply.CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion
                {
                    PuntoReferencia = string.Empty,
                },
                InformacionContacto = new InformacionContacto
                {
                    NumeroDocumento = string.IsNullOrEmpty(dbUser.userData.IdCliente) ? string.Empty : dbUser.userData.IdCliente,
                },
                ListaDocumento =  new System.Collections.Generic.List<ListaDocumento>()
                {
                    new ListaDocumento
                    {
                        // A single attachment entry is sent with empty content and a PNG type.
                        ArchivoAdjunto = string.Empty,
                        Tipo = "image/png",
                    }
                },
                Token = "1",
                TipoAtencion = string.Empty,
            };

            var serviceResult = await Bussiness.Base.BusinessBase<CaseBusinessFacade>.Instance.NewRequest(newCaseBody);
        }
    }
}
