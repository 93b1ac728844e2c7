/*
 * Drives the home summary screen: it loads the user's supplies, then the data of the first stored
 * main supply, and reports loading, content and errors to an IResumeView. Work goes through the
 * business facades, while the supply, ticket statuses, notifications and user session are read
 * from the Realm store through DataManager. The invoice path asks for one year of invoice history,
 * takes the last entry's issue date, requests that bill, opens its PDF link and then files a
 * fixed-content case for the supply. Every view call is null-conditional, so work that finishes
 * after OnDestroy touches no view.
 */
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.LoadData;
using Common.functions;
using Data.models.Home;
using Data.models.Request.Case.Create;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Response.Invoice.Retrieve;
using Data.models.Response.Notification;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Components.GraphicBarChart.Model;
using QuavaTia.Droid.Modules.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume
{
    public class ResumeFragmentPresenter : BasePresenter
    {
        /// <summary>
        /// Screen this presenter drives. It is set to null in OnDestroy, which is why every use
        /// goes through the null-conditional operator.
        /// </summary>
        private IResumeView view;
        //Constantes
        private const string COMPLETED = "completed";
        //Invoice http
        private const string INVOICE_HTTP = "http";
        //Request case default
        private const string DEFAUL_REQUEST_COMPANY_CODE = "8";
        /// <summary>
        /// This constant and the ones around it are the fixed values of the case body built in
        /// CallDefaultRequest. The case note is this prefix followed by the supply code.
        /// </summary>
        private const string DEFAUL_REQUEST_NOTE = "Visualización Digital PDF: ";
        private const string DEFAUL_REQUEST_TYPE = "MOT006";
        private const string DEFAUL_REQUEST_SUBTYPE = "SUBMOT_327";
        private const string DEFAUL_REQUEST_DOCUMENT_TYPE = "image/png";
        private const string DEFAUL_REQUEST_TOKEN = "1";

        public ResumeFragmentPresenter(IResumeView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it. The supply list load comes first. Only
        /// when it succeeds do the loads for the main supply run, one after another, and their own
        /// results are not checked before ShowResumeContent.
        /// </summary>
        public async void GetResumeData()
        {
            view?.ShowLoading();
            var responseService = await LoadSupplyPrincipalBusinessFacade.Instance.ChargeListSupplies();
            // A true result means the SSL check already handled the error, so the screen only
            // hides its loading dialog and indicator.
            bool showError = await SSLExceptionManagerCore.RetrieveResponse(responseService, false);

            if (showError)
            {
                view?.HideLoadingDialog();
                view?.HideLoading();
                return;
            }
            view?.HideLoading();
            // Called before the success check, so the initial content is shown whether or not the
            // list load succeeded.
            view?.ShowResumeContentInitial();
            if (responseService.Success)
            {
                // The first stored SupplyPrincipal is taken as the main supply for every later
                // step.
                var supplyPrincipal = DataManager.RealmInstance
                                                         .All<SupplyPrincipal>()
                                                         .FirstOrDefault();
                // If the list load succeeded but no supply is stored, the screen ends on the retry
                // error.
                if (supplyPrincipal == null)
                {
                    view?.ShowRetryError();
                    view?.HideLoading();
                    return;
                }
                view?.SetSupplyCode(supplyPrincipal.CodigoSuministro);

                // Each of these loads receives the same supply code, except the notification load,
                // which uses the supply's Username.
                await LoadSupplyPrincipalBusinessFacade.Instance.ChargeDataGeneralData(
                    supplyPrincipal.CodigoSuministro);
                await LoadSupplyPrincipalBusinessFacade.Instance.GetListSupplyStatus();
                await LoadSupplyPrincipalBusinessFacade.Instance.ChargeDataSupplyDebts(
                    supplyPrincipal.CodigoSuministro);
                await LoadSupplyPrincipalBusinessFacade.Instance.GetHistoricalConsumption(
                    supplyPrincipal.CodigoSuministro, "MRSEN1");
                await LoadUserBusinessFacade.Instance.GetNotification(supplyPrincipal.Username);

                view?.ShowResumeContent();
                view?.HideLoading();
            }
            else
            {
                // Failure status codes are turned into screens by ValidaResponseCode.
                ValidaResponseCode(responseService.StatusCode);
                view?.HideLoading();
                return;
            }
        }

        /// <summary>
        /// Shows the subscribe prompt when the main supply has a ticket status that is not
        /// subscribed, and hides it when the status is subscribed. With no matching status, neither
        /// call is made. If several statuses match, the last one decides. Any exception, including
        /// the one thrown by the code comparison when no main supply is stored, hides the prompt.
        /// </summary>
        public void SetUpSuscribeInvoice()
        {
            try
            {
                var result = DataManager.RealmInstance.All<DigitalTicketStatus>().ToList();
                var supplyprincipal = DataManager.RealmInstance
                                                .All<SupplyPrincipal>()
                                                .FirstOrDefault();
                foreach (var item in result)
                {
                    if (supplyprincipal.CodigoSuministro == item.NumeroSuministro)
                    {
                        if (item.EstadoSuscripcion)
                        {
                            view?.HideSuscribeInvoice();
                        }
                        else
                        {
                            view?.ShowSuscribeInvoice();
                        }
                    }
                }
            }
            catch (Exception)
            {
                view?.HideSuscribeInvoice();
            }
        }

        /// <summary>
        /// The badge shows when at least one stored notification is not completed, and is hidden
        /// otherwise, including when nothing is stored.
        /// </summary>
        public void ValidateNotificationUnRead()
        {
            if (HasNotificationNotRead())
            {
                view?.ShowNotificationBadge();
                return;
            }

            view?.HideNotificationBadge();
        }

        private bool HasNotificationNotRead()
        {
            var notifications = DataManager.RealmInstance
                                            .All<ListNotifications>()
                                            .ToList();

            if (notifications == null || notifications.Count == 0)
            {
                return false;
            }

            // Estado is lower-cased before the comparison, so "Completed" and "COMPLETED" both
            // count as read. Any other state counts as pending.
            var notificationsPendings = notifications.Where(x => !x.Estado
                                        .ToLower()
                                        .Equals(COMPLETED))
                                        .ToList();

            if (notificationsPendings.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: -1 shows the no-connection screen and -5 the no-supply screen. Any other code,
        /// including 0 or an HTTP status, shows the retry error.
        /// </summary>
        private void ValidaResponseCode(int statusCode)
        {
            switch (statusCode)
            {
                case -1:
                    view?.ShowNotConnection();
                    break;
                case -5:
                    view?.ShowNotSupply();
                    break;
                default:
                    view?.ShowRetryError();
                    break;
            }
        }

        /// <summary>
        /// Entry point for opening the latest invoice. It is async void, and when history succeeds
        /// it hands control to GetBill.
        /// </summary>
        public async void CallOpenInvoice()
        {
            view?.ShowLoadingDialog();
            // With no main supply, or when the invoice-history call fails, a generic error is
            // shown and the loading dialog is hidden.
            var account = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (account != null)
            {
                Data.models.Response.Invoice.Retrieve.GetHistoricalInvoicesResponseFaro response;
                string numberSupply = account.CodigoSuministro;
                string end, start;

                // The history window runs from one year before now up to now. T and Z are not
                // format specifiers, so they are copied into the text as literal characters.
                end = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ");
                start = DateTime.Now.AddYears(-1).ToString("yyyy-MM-ddTHH:mm:ssZ");

                var responseHistoricalInvoices = await InvoiceBusinessFacade.Instance.GetHistoricalInvoices(numberSupply, start, end, "CO10");
                if (responseHistoricalInvoices.Success)
                {
                    // The body is cast to the history response type, and a different runtime type
                    // throws InvalidCastException.
                    response = (Data.models.Response.Invoice.Retrieve.GetHistoricalInvoicesResponseFaro)responseHistoricalInvoices.ResponseBody;

                    // A null invoice list counts as zero invoices.
                    int totalInvoice = response.Body.ListaFacturas?.Count ?? 0;
                    if (totalInvoice == 0)
                    {
                        view?.ShowGenericError();
                        view?.HideLoadingDialog();
                        return;
                    }
                    // This is the last index of the list: with 12 invoices, index is 11, and that
                    // entry's FechaExpedicion becomes the cut date.
                    int index = totalInvoice - 1;

                    string dateCut = response.Body.ListaFacturas[index].FechaExpedicion;

                    // From here GetBill owns the loading dialog: it shows the dialog again and
                    // hides it on each outcome it reaches.
                    await GetBill(dateCut, numberSupply);
                }
                else
                {
                    view?.ShowGenericError();
                    view?.HideLoadingDialog();
                }
            }
            else
            {
                view?.ShowGenericError();
                view?.HideLoadingDialog();
            }
        }

        /// <summary>
        /// Requests the bill for one cut date and supply, and opens the first PDF link it returns.
        /// The cut date must be in yyyy/MM/dd form; otherwise ParseExact throws FormatException
        /// before any service call.
        /// </summary>
        public async Task GetBill(string dateCut, string numberSupply)
        {
            view?.ShowLoadingDialog();
            Data.models.Response.Invoice.Retrieve.GetBillResponse response;
            string dateFormat;
            ServiceResponse responseService;

            dateFormat = DateTime.ParseExact(dateCut, "yyyy/MM/dd", CultureInfo.InvariantCulture).ToString("yyyy-MM-ddThh:mm:ssZ");
            responseService = await InvoiceBusinessFacade.Instance.GetBill(dateFormat, numberSupply);

            if (!responseService.Success)
            {
                view?.ShowGenericError();
                view?.HideLoadingDialog();
                return;
            }

            // The body is cast to the bill response type, and a different runtime type throws
            // InvalidCastException.
            response = (Data.models.Response.Invoice.Retrieve.GetBillResponse)responseService.ResponseBody;

            // A missing or empty list shows the generic error through the private helper, which
            // also files the default case, and records a failed download in analytics.
            if (response.Body.ListaFacturas == null || !response.Body.ListaFacturas.Any())
            {
                ShowGenericError();
                AdobeHelper.TrackBillDownloadStepOk_Ko(true, "downloadBillKO", false, "home-banner", "Problemas de conexión a internet", " ");
                return;
            }

            // Only the first entry's PDF link is opened.
            string urlInvoice = response.Body.ListaFacturas[0].EnlacePDF;
            if (response.Body.ListaFacturas != null && response.Body.ListaFacturas.Count > 0)
            {
                view?.NavigateToShowInvoice(urlInvoice);
                view?.HideLoadingDialog();
                // The case is filed after navigation starts and is not awaited here.
                CallDefaultRequest();
            }
            else
            {
                view?.ShowGenericError();
                view?.HideLoadingDialog();
                return;
            }
        }

        /// <summary>
        /// Unlike the view's ShowGenericError, this helper also hides the dialog and files the
        /// default case.
        /// </summary>
        private void ShowGenericError()
        {
            view?.ShowGenericError();
            view?.HideLoadingDialog();
            CallDefaultRequest();
        }

        /// <summary>
        /// Builds and submits a case for the main supply from the stored UserSession and
        /// SupplyPrincipal, both of which must exist because their fields are read directly. Each
        /// optional text field that is null or empty is sent as string.Empty. The method is async
        /// void, so callers go on at once and the submission result is not read.
        /// </summary>
        private async void CallDefaultRequest()
        {
            var userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();

            NewCaseBody newCase = new NewCaseBody
            {
                CodigoEmpresa = DEFAUL_REQUEST_COMPANY_CODE,
                Nombre = string.IsNullOrEmpty(userSession.userData.Nombre) ? string.Empty : userSession.userData.Nombre,
                SegundoNombre = string.IsNullOrEmpty(userSession.userData.SegundoNombre) ? string.Empty : userSession.userData.SegundoNombre,
                ApellidoPaterno = string.IsNullOrEmpty(userSession.userData.ApellidoPaterno) ? string.Empty : userSession.userData.ApellidoPaterno,
                ApellidoMaterno = string.IsNullOrEmpty(userSession.userData.ApellidoMaterno) ? string.Empty : userSession.userData.ApellidoMaterno,
                TelefonoPrincipal = string.IsNullOrEmpty(userSession.userData.TelefonoPrincipal) ? string.Empty : userSession.userData.TelefonoPrincipal,
                TelefonoSecundario = string.IsNullOrEmpty(userSession.userData.TelefonoSecundario) ? string.Empty : userSession.userData.TelefonoSecundario,
                Direccion = string.IsNullOrEmpty(supply.Direccion) ? string.Empty : supply.Direccion,
                Nota = DEFAUL_REQUEST_NOTE + supply.CodigoSuministro,
                Email = string.IsNullOrEmpty(userSession.userData.Email) ? string.Empty : userSession.userData.Email,
                TipoSolicitud = DEFAUL_REQUEST_TYPE,
                SolicitudSubTipo = DEFAUL_REQUEST_SUBTYPE,
                NumeroSuministro = supply.CodigoSuministro,
                CodigoMunicipio = supply.CodigoMunicipio,
                InformacionDireccion = new InformacionDireccion
                {
                    PuntoReferencia = string.Empty
                },
                InformacionContacto = new InformacionContacto
                {
                    NumeroDocumento = string.IsNullOrEmpty(userSession.userData.IdCliente) ? string.Empty : userSession.userData.IdCliente
                },
                ListaDocumento = new List<ListaDocumento>()
                {
                     new ListaDocumento()
                     {
                         // The single document entry carries an empty attachment and only the
                         // fixed document type.
                         ArchivoAdjunto = string.Empty,
                         Tipo = DEFAUL_REQUEST_DOCUMENT_TYPE
                     }
                },
                Token = DEFAUL_REQUEST_TOKEN,
                TipoAtencion = string.Empty
            };

            await CaseBusinessFacade.Instance.NewRequest(newCase);
        }

        /// <summary>
        /// Dropping the view turns late async callbacks into no-ops.
        /// </summary>
        public override void OnDestroy()
        {
            view = null;
        }

        public SupplyPrincipal GetSupplyPrincipal()
        {
            return DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
        }

        /// <summary>
        /// Returns true only when a main supply exists and its TipoMedidor is exactly the string
        /// "1". No supply, or any other value, gives false.
        /// </summary>
        public bool GetIsSmartMeter()
        {
            var account = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (account == null)
            {
                return false;
            }
            if (account.TipoMedidor != "1")
            {
                return false;
            }

            return true;
        }

        /*
         * Smart meter user only
         * */
        private void GenerateSmartMeterGraphData(List<ListaConsumo> invoiceList)
        {
            List<GraphicBarComponentDataModel> graphicDataModelList = new List<GraphicBarComponentDataModel>();

            var index = 0;
            var start = "";
            var end = "";
            var collection = "";

            int maxConsume = 0;
            foreach (ListaConsumo invoice in invoiceList)
            {
                // Each consumption entry becomes one bar. Its value is ConsumoEnergia parsed with
                // Int32.Parse, which throws on non-integer text; the three label texts are empty
                // strings and no click action is set.
                GraphicBarComponentDataModel graphDataModel = new GraphicBarComponentDataModel()
                {
                    value = Int32.Parse(invoice.ConsumoEnergia),
                    text2 = start,
                    text3 = end,
                    text4 = collection,
                    actionOnClick = null
                };
                graphicDataModelList.Add(graphDataModel);
            }
        }
    }
}
