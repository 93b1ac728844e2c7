/*
 * Runs the open-invoice screen. It fetches the supply's debts, stores them locally and groups them
 * into rows for the view. It then turns the user's selection into a payment receipt, a case
 * request and a PDF that can be downloaded or shared. GetDebtData has to run first, because
 * insertAccountsContract replaces the stored debt entries that contractSummation and
 * MapperSelectedItems later query. The receipt's document id and URL are stored through Functions,
 * and the download and share handlers read them back from DataManager. The view is reached through
 * a weak reference, so after OnDestroy the null-conditional view calls do nothing.
 */
using Android.Util;
using Bussiness.Base;
using Bussiness.Facade;

using Common.functions;

using Data.models.Home;
using Data.models.Request.Case.Create;
using Data.models.Request.Debt;
using Data.models.Request.Debt.Create;
using Data.models.Request.Debt.Retrieve;
using Data.models.Response.Debt.Retrieve;
using Data.models.Response.Payment.Create;
using Data.models.Response.Payment_method.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Data.services.Result;

using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace QuavaTia.Droid.Modules.PrivateZone.Home.OpenInvoice
{
    public class OpenInvoicePresenter : BasePresenter
    {
        /// <summary>
        /// Held weakly so the presenter does not keep the view alive. The View property resolves it
        /// on each access and yields null once the target is gone or the reference is cleared.
        /// </summary>
        private WeakReference<IOpenInvoiceView> weakView;
        private IOpenInvoiceView View
        {
            get => (weakView != null && weakView.TryGetTarget(out var o)) ? o : null;
        }
        
        private bool PaymentReceiptWasCreated = false;
        /// <summary>
        /// Holds the Base64 text of the last PDF fetched by OnDownloadButtonClickedAsync.
        /// </summary>
        private string b64;
        public OpenInvoicePresenter(IOpenInvoiceView view)
        {
            weakView = new WeakReference<IOpenInvoiceView>(view);
        }
        public override void OnDestroy()
        {
            // Dropping the reference makes View return null from here on, so later callbacks skip
            // their UI updates.
            weakView = null;
        }

        /// <summary>
        /// Uses the first stored supply and user session, and returns silently if either is
        /// missing. On success it rebuilds the local debt store and then summarizes it. On failure
        /// it maps the service's message code to an error screen.
        /// </summary>
        public async void GetDebtData(){
            SupplyPrincipal supply = Common.functions.DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            UserSession userSession = Common.functions.DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if(supply == null || userSession == null) return;
            GetDebtsByServicesFaro request = new GetDebtsByServicesFaro
            {
                NumeroSuministro = supply.CodigoSuministro,
                CodigoEmpresa = "CO10"
            };

            ServiceResponse service = await BusinessBase<DebtBussinessFacade>.Instance.GetDebtsByServices(request);

            // When the SSL handler reports that it dealt with the response, only the loading
            // indicator is hidden and no result is processed.
            if (await SSLExceptionManagerCore.RetrieveResponse(service))
            {
                View?.HideLoading();
                return;
            }

            if (service.Success)
            {
                GetDebtsByServiceResponseFaro accounts = (GetDebtsByServiceResponseFaro)service.ResponseBody;
                // The stored entries must be replaced before contractSummation runs, because the
                // summation queries the store rather than the response object.
                insertAccountsContract(accounts);
                contractSummation(supply.CodigoSuministro);
            }
            else
            {
                View?.HideMainItems();
                Android.Util.Log.Verbose("Open invoice repsonse", service.Message);
                // ERR001, ERR002 and any unknown code show the cannot-process error, ERR003 shows
                // the no-debt screen, and ERR004 to ERR006 show the go-to-website error.
                switch (service.Message)
                {
                    case "ERR001":
                        View?.ShowCantProcessError();
                        break;

                    case "ERR002":
                        View?.ShowCantProcessError();
                        break;

                    case "ERR003":
                        View?.ShowNoDebt();
                        break;

                    case "ERR004":
                        View?.ShowGoToWebsiteError();
                        break;

                    case "ERR005":
                        View?.ShowGoToWebsiteError();
                        break;

                    case "ERR006":
                        View?.ShowGoToWebsiteError();
                        break;

                    default:
                        View?.ShowCantProcessError();
                        break;

                }
            }
        }

        /// <summary>
        /// Builds a case request from the stored supply, the session's user data and the selection
        /// summary from GetSalesForceRequestSpecificInfo. The result of NewRequest is awaited but
        /// not inspected.
        /// </summary>
        public async Task CreateSalesforeceCase()
        {
            SupplyPrincipal supply = Common.functions.DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            UserSession userSession = Common.functions.DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            (string tipoSolicitud, string solicitudSubTipo, string totalDeuda) = GetSalesForceRequestSpecificInfo();
            
            // The raw decimal total is passed through FormattedAmount and prefixed with a dollar
            // sign before it goes into the note text.
            totalDeuda = $"${ValidationUtility.FormattedAmount(totalDeuda)}";

            NewCaseBody req = new NewCaseBody()
            {
                
                Nota = $"Numero de suministro: {supply.CodigoSuministro}; Numero de Identificación: {userSession.userData.NumeroDocumentoIdentidad}; Valor a pagar: {totalDeuda}",
                Favorabilidad = "31",
                Email = userSession.userData.Email,
                Estado = "ESTA007",
                Direccion = supply?.Direccion,
                TipoAtencion = "REQUERIMIENTO",
                TipoRegistro = "01236000000On9HAAS",
                NumeroSuministro = supply.CodigoSuministro,
                Asunto = "Cliente Genera Comprobante de Pago Digital",
                TelefonoPrincipal = userSession.userData.TelefonoPrincipal,
                TelefonoSecundario = userSession.userData.TelefonoSecundario,
                Responsable = "00G1o0000029hQPEAY",
              
                Nombre = userSession?.userData?.Nombre,
                SegundoNombre = userSession?.userData?.SegundoNombre,
                ApellidoPaterno = userSession?.userData?.ApellidoPaterno,
                ApellidoMaterno = userSession?.userData?.ApellidoMaterno,

                TipoSolicitud = tipoSolicitud,
                SolicitudSubTipo = solicitudSubTipo

            };

            await BusinessBase<CaseBusinessFacade>.Instance.NewRequest(req);

        }

        /// <summary>
        /// Sums the selected rows' values and picks a request type and subtype from the service
        /// types present. If any selected row is SFE, the MOT077 pair is used, even when ECO rows
        /// are also selected. Otherwise ECO selects MOT078, and anything else falls back to MOT082.
        /// For example, SFE at 1.000 plus ECO at 2.500 returns MOT077, SUBMOT_423 and 3500.
        /// </summary>
        private (string, string, string) GetSalesForceRequestSpecificInfo()
        {
            var selectedItems = View?.GetCurrentSelectedItems();
            string totalDeudaString;
            decimal totalDeuda = 0;

            bool realSale = false, service = false;
            foreach (var debt in selectedItems)
            {
                // Parsing uses Colombian Spanish currency rules, so the period is the group
                // separator and the comma is the decimal mark. For example, "1.500,50" reads as
                // 1500.50.
                var deudaString = decimal.Parse(debt.ValorServicio, System.Globalization.NumberStyles.Currency, CultureInfo.GetCultureInfo("es-CO"));

                totalDeuda += deudaString;

                if (debt.TipoServicio == "SFE")
                {
                    realSale = true;
                }
                else if (debt.TipoServicio == "ECO")
                {
                    service = true;
                }
            }
            if (realSale)
            {
               return ("MOT077", "SUBMOT_423", totalDeuda.ToString());
            }
            else if (service)
            {
                return ("MOT078", "SUBMOT_411", totalDeuda.ToString());
            }
            else
            {
                return ("MOT082", "SUBMOT_050", totalDeuda.ToString());
            }
        }

        

        /// <summary>
        /// Returns without calling the service when either the supply or the session is missing.
        /// The charge lines come from the current selection, matched against stored entries by the
        /// user's identity document number.
        /// </summary>
        public async Task CreateReceipt()
        {
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            UserSession userSession = Common.functions.DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            AccountInfo userInfo = Common.functions.DataManager.RealmInstance.All<AccountInfo>().FirstOrDefault();
            if(supply == null || userSession == null) return;

           
            CreatePaymentReceiptRequestBodyFaro request = new CreatePaymentReceiptRequestBodyFaro
            {
                NumeroSuministro = supply.CodigoSuministro,
                TipoComprobante = "CP01",
                CodigoEmpresa = "CO10",
                Observaciones = $"COMPROBANTE CP01 CTA CTO  {supply.CodigoSuministro}",                
                ListaCargosSeleccionados = MapperSelectedItems(userSession.userData.NumeroDocumentoIdentidad)
            };
            
            await CreatePaymentReceipt(request);
        }

        private async Task CreatePaymentReceipt(CreatePaymentReceiptRequestBodyFaro body)
    {
        // The date part comes from the local clock and the time is fixed at midnight with a Z
        // suffix, giving the yyyy-MM-ddT00:00:00Z shape.
        string upDatTime = DateTime.Now.ToString("yyyy-MM-dd") + "T00:00:00Z";
        string idBrand = "YOUR_BRAND_ID";
        ServiceResponse service =
            await BusinessBase<PaymentBusinessFacade>.Instance.CreatePaymentReceipt(body, upDatTime, idBrand);
        try
        {
            if (service.Success)
            {
                // Previously stored document id and URL are cleared before the new pair is stored,
                // so download and share act on this receipt.
                Functions.cleanIdKeyOrUrlPDF();
                CreatePaymentResponseResponseFaro receiptResponse =
                    (CreatePaymentResponseResponseFaro)service.ResponseBody;

                Functions.storeIdKeyOrUrlPDF(receiptResponse.Body.IDDoxee, receiptResponse.Body.URL);
                // The barcode is extracted from the EAN string, and its document type code is then
                // replaced by a readable label before the view shows it.
                Barcode barcode = GetDocumentType(Functions.extractBarcode(receiptResponse.Body.CodigoBarrasEAN));
                View?.HideMainItems();
                View?.ShowSuccess();
                View?.SetupPaymentCreationResult(barcode);
            }
            else if (service.Message == "ERRGDI003")
            {
                // Only ERRGDI003 leads to the cannot-process error. Any other failure is shown as
                // having no debt.
                View?.HideMainItems();
                View?.ShowCantProcessError();
            }
            else
            {
                View?.HideMainItems();
                View?.ShowNoDebt();
            }
        }
        catch (Exception e)
        {
            // Exceptions, including a failed cast of the response body, are only logged. The view
            // then keeps whatever state it had.
            Console.WriteLine("Exception - CreatePaymentReceipt : " + (e.Message).ToString());
        }
    }

        /// <summary>
        /// Expands each selected row into one charge line per matching stored debt entry, with its
        /// open amount and an empty partial-amount flag.
        /// </summary>
        private List<CreatePaymentReceiptServiceFaro> MapperSelectedItems(string idNumber)
        {
            var creationServices = new List<CreatePaymentReceiptServiceFaro>();

            var realmQueryable = DataManager.RealmInstance.All<GetDebtsByServiceListModel>();

            try
            {
                foreach (var service in View?.GetCurrentSelectedItems())
                {
                    var tipoServicio = service.TipoServicio;
                    List<GetDebtsByServiceListModel> list = new List<GetDebtsByServiceListModel>();

                    // ENE, OTH and SFP selections pull every stored entry of those three codes
                    // without filtering by beneficiary.
                    if (tipoServicio == "ENE" || tipoServicio == "OTH" || tipoServicio == "SFP")
                    {
                        list = realmQueryable.Where(p =>
                            p.CodigoNegocio == "ENE" ||
                            p.CodigoNegocio == "OTH" ||
                            p.CodigoNegocio == "SFP").ToList();
                    }
                    else
                    {
                        // Other service types match on both the business code and the
                        // beneficiary's identity number passed in as idNumber.
                        list = realmQueryable.Where(p =>
                            p.CodigoNegocio == tipoServicio &&
                            p.NumeroIdentifBeneficiario == idNumber).ToList();
                    }


                    {

                        foreach (var s in list)
                        {
                            var paymentRecieptService = new CreatePaymentReceiptServiceFaro
                            {
                                DocumentoItemSubitem = s.DocumentoItemSubitem,
                                Monto = s.MontoAbierto.ToString(),
                                FlagMontoParcial = string.Empty,
                                CodigoNegocio = s.CodigoNegocio
                            };

                            creationServices.Add(paymentRecieptService);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception the lines added so far are still returned, so the receipt
                // request can carry a partial list.
                Console.WriteLine("Exception - MapperSelectedItems : " + (e.Message).ToString());
            }

            return creationServices;
        }

        /// <summary>
        /// Mutates the given barcode in place and returns the same instance. Codes 01 to 04 become
        /// Factura, Comprobante, Convenio and Ajustes.
        /// </summary>
        private Barcode GetDocumentType(Barcode barcode)
        {
            try
            {
                if (barcode.DocumentType == "01")
                {
                    barcode.DocumentType = "Factura";
                }
                else if (barcode.DocumentType == "02")
                {
                    barcode.DocumentType = "Comprobante";
                }
                else if (barcode.DocumentType == "03")
                {
                    barcode.DocumentType = "Convenio";
                }
                else if (barcode.DocumentType == "04")
                {
                    barcode.DocumentType = "Ajustes";
                }
                else
                {
                    // Any other code, including null, leaves the label empty.
                    barcode.DocumentType = string.Empty;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception - GetDocumentType : " + (e.Message).ToString());
            }

            return barcode;
        }

        public void OnClickedBackButton()
        {
            View?.NavigateBack();
        }

        /// <summary>
        /// The receipt PDF is downloaded from its stored URL into b64 and saved on the device; View
        /// is dereferenced without a null check.
        /// </summary>
        public async Task OnDownloadButtonClickedAsync()
        {
            // The whole file is downloaded into memory and encoded as Base64.
            // SaveAgreementDocumentOnDevice then decodes it back to bytes.
            b64 = Convert.ToBase64String(new WebClient().DownloadData(DataManager.UrlPDF));
            string pdfLocationOnDevice = await SaveAgreementDocumentOnDevice(b64);
            View.PresentInvoiceDocument(pdfLocationOnDevice);
        }

        public async Task OnShareButtonCickedAsync()
        {
            // With no stored URL, the stored document id is passed to the view's online billing
            // path instead of downloading a file.
            if (string.IsNullOrEmpty(DataManager.UrlPDF))
            {
                await View?.BillingOnline(DataManager.idKeyPDF);
            }
            else
            {
                // The file is saved to the device first, because the view shares it by local path.
                using (var client = new WebClient())
                {
                    var dataPDF = client.DownloadData(DataManager.UrlPDF);
                    var base64Encode = Convert.ToBase64String(dataPDF);

                    var pdfLocationOnDevice = await SaveAgreementDocumentOnDevice(base64Encode);

                    View?.ShareInvoiceAsync(pdfLocationOnDevice);

                }
            }
        }

        /// <summary>
        /// Writes the decoded bytes to the Personal special folder under a name stamped with the
        /// UTC date plus minutes and seconds. It returns the full path for the view to open or
        /// share.
        /// </summary>
        private async Task<string> SaveAgreementDocumentOnDevice(string base64Document)
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string filename = Path.Combine(path,
                $"{DateTime.UtcNow:yyyyMMddmmss}_factura.pdf");
            await File.WriteAllBytesAsync(filename, Convert.FromBase64String(base64Document));

            return filename;
        }

        /// <summary>
        /// Reports a flag that starts false and is not set anywhere in this class.
        /// </summary>
        public bool GetIsPaymentReceiptWasCreated()
        {
            return this.PaymentReceiptWasCreated;
        }

        /// <summary>
        /// Clears every stored debt entry in one write transaction, then adds one model per
        /// contract account from the response in a second transaction. If the second write throws,
        /// the store is left empty, because the clearing has already been committed.
        /// </summary>
        public void insertAccountsContract(GetDebtsByServiceResponseFaro accountsContract)
        {
            try
            {
                bool itemExist = DataManager.RealmInstance.All<GetDebtsByServiceListModel>().Any();
                if (itemExist)
                {
                    DataManager.RealmInstance.Write(() =>
                    {
                        
                        DataManager.RealmInstance.RemoveAll<GetDebtsByServiceListModel>();
                    });
                }


                DataManager.RealmInstance.Write(() =>
                {
                    foreach (GetDebtsByServiceListFaro debtsByServiceListFaro in accountsContract.Body.CuentasContrato)
                    {


                        // The open amount is reduced to its integer digits by ValidationUtility
                        // before conversion to double.
                        GetDebtsByServiceListModel model = new GetDebtsByServiceListModel()
                        {
                            AntiguedadDeuda = debtsByServiceListFaro.AntiguedadDeuda,
                            CodigoNegocio = debtsByServiceListFaro.CodigoNegocio,
                            CodigoOperacionParcial = debtsByServiceListFaro.CodigoOperacionParcial,
                            CodigoOperacionPrincipal = debtsByServiceListFaro.CodigoOperacionPrincipal,
                            DescripcionNegocio = debtsByServiceListFaro.DescripcionNegocio,
                            DescripcionOperacionParcial = debtsByServiceListFaro.DescripcionOperacionParcial,
                            DescripcionOperacionPrincipal = debtsByServiceListFaro.DescripcionOperacionPrincipal,
                            DocumentoItemSubitem = debtsByServiceListFaro.DocumentoItemSubitem,
                            FechaVencimiento = debtsByServiceListFaro.FechaVencimiento,
                            MontoAbierto = Convert.ToDouble(ValidationUtility.ReturnStringValueOnlyInteger(debtsByServiceListFaro.MontoAbierto)),
                            NombreBeneficiarioServicio = debtsByServiceListFaro.NombreBeneficiarioServicio,
                            NumeroFactura = debtsByServiceListFaro.NumeroFactura,
                            NumeroIdentifBeneficiario = debtsByServiceListFaro.NumeroIdentifBeneficiario,
                            TipoIdentificacionBeneficiario = debtsByServiceListFaro.TipoIdentificacionBeneficiario

                        };
                        DataManager.RealmInstance.Add(model, false);
                    } 
                });
            }
            catch (Exception ex)
            {
                // Failures are written to the console only. Callers such as GetDebtData go on to
                // summarize whatever the store holds.
                System.Console.Write(ex.Message);
            }

        }

        /// <summary>
        /// Walks the business codes in order, with z tracking the index, and builds one summary row
        /// per code whose entries carry no old SFE or ECO debt. The view's list is refreshed after
        /// each added row. If no row was added, it shows either the previous-debt screen or the
        /// no-debt screen.
        /// </summary>
        public void contractSummation(string supplyNumber)
        {
            List<GetDebtsByServiceList> insertAccountsList = new List<GetDebtsByServiceList>();
            List<List<GetDebtsByServiceListModel>> accountSummations = new List<List<GetDebtsByServiceListModel>>();
            int z = 0;
            bool existPreviousDebt = false;
            bool debtExist = false;
            try
            {
                foreach (string service in CommonsConstantsCO.BUSSINESCODE)
                {
                    List<GetDebtsByServiceListModel> accountSummation = new List<GetDebtsByServiceListModel>();
                    List<GetDebtsByServiceListModel> debtsPreviuosList = new List<GetDebtsByServiceListModel>();

                    UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();

                    // Codes at indices 0, 2 and 3 each query the same combined set of entries for
                    // those three codes.
                    if (service.Equals(CommonsConstantsCO.BUSSINESCODE[0]) ||
                        service.Equals(CommonsConstantsCO.BUSSINESCODE[2]) ||
                        service.Equals(CommonsConstantsCO.BUSSINESCODE[3]))
                    {
                        accountSummation = DataManager.RealmInstance.All<GetDebtsByServiceListModel>().Where(p =>
                            p.CodigoNegocio == CommonsConstantsCO.BUSSINESCODE[0] ||
                            p.CodigoNegocio == CommonsConstantsCO.BUSSINESCODE[2] ||
                            p.CodigoNegocio == CommonsConstantsCO.BUSSINESCODE[3]).ToList();
                    }

                    // Codes at indices 4 and 5 keep only entries whose beneficiary matches the
                    // session user's client id. Any other code leaves the list empty.
                    if (service.Equals(CommonsConstantsCO.BUSSINESCODE[4]))
                    {
                        accountSummation = DataManager.RealmInstance.All<GetDebtsByServiceListModel>().Where(p =>
                            p.CodigoNegocio == service &&
                            p.NumeroIdentifBeneficiario == userSession.userData.IdCliente).ToList();
                    }

                    if (service.Equals(CommonsConstantsCO.BUSSINESCODE[5]))
                    {
                        accountSummation = DataManager.RealmInstance.All<GetDebtsByServiceListModel>().Where(p =>
                            p.CodigoNegocio == service &&
                            p.NumeroIdentifBeneficiario == userSession.userData.IdCliente).ToList();
                    }

                    // The block also runs when this code has no entries but an earlier row was
                    // already added.
                    if (accountSummation.Count >= 1 || insertAccountsList.Count >= 1)
                    {
                        // An SFE or ECO entry whose debt age parses above 1 counts as previous
                        // debt. It suppresses the row for this code and sets the flag used when no
                        // row is produced.
                        debtsPreviuosList = accountSummation.Where(p =>
                            float.Parse(p.AntiguedadDeuda) > 1 &&
                            (p.CodigoNegocio == "SFE" || p.CodigoNegocio == "ECO")).ToList();
                        if (debtsPreviuosList.Count >= 1)
                        {
                            existPreviousDebt = true;
                        }
                        else
                        {
                            // Number and type are taken from the first matching entry, and the
                            // value is the sum of open amounts. For example, amounts 1200 and 800
                            // give ValorServicio "2000".
                            GetDebtsByServiceList serviceList = new GetDebtsByServiceList
                            {
                                DescripcionServicio =
                                    CommonsConstantsCO.BUSSINESCODE_TYPES[CommonsConstantsCO.BUSSINESCODE[z]],
                                NumeroServicio = accountSummation[0].DocumentoItemSubitem,
                                PropietarioServicio = supplyNumber,
                                TipoServicio = accountSummation[0].CodigoNegocio.ToString(),
                                ValorServicio = accountSummation.Sum(c => c.MontoAbierto).ToString()
                            };

                            insertAccountsList.Add(serviceList);
                            // The same growing list is passed each time, so the view always
                            // receives every row added so far.
                            View?.setupRecycler(insertAccountsList);

                            debtExist = true;
                        }
                    }

                    // z is incremented for every code, whether or not a row was added, so it stays
                    // aligned with the loop's position in BUSSINESCODE.
                    z++;
                }

                // The previous-debt and no-debt screens are chosen only when no summary row was
                // added at all.
                if (debtExist == false)
                    if (existPreviousDebt == true)
                    {
                        View?.HideMainItems();
                        View?.ShowPreviousDebt();
                    }
                    else
                    {
                        View?.HideMainItems();
                        View?.ShowNoDebt();
                    }
            }
            catch (Exception ex)
            {
                // An exception, such as a debt age that does not parse as a float, ends the
                // summation with only a console message. Rows already sent to the view stay shown.
                System.Console.Write(ex.Message);
            }
        }
    }        
    }
