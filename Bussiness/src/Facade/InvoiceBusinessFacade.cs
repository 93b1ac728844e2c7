/*
 * Wraps each invoice operation in an async method that returns a ServiceResponse: digital invoice
 * subscribe, unsubscribe, status and update, historical invoices, expiry date read and write,
 * invoice detail, bill, express invoice and billing calendar. Most public methods first normalize
 * the supply number with ValidationUtility.SupplyCOLCast. All of them then call
 * ValidateCountryParams and return an ERROR_MINIMAL_PARAMS failure when it yields true. Otherwise
 * they pair a Header from PrepareHeader with a body from a private Prepare method and send the
 * request through the shared InvoiceServiceDelegate.Instance. The constructor sets SSL values on
 * that shared delegate, so every new facade configures it again.
 */
#region

using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Bussiness.Base;
using Bussiness.Properties;
using Common.functions;
using Data.models.Request;
using Data.models.Request.Invoice.Create;
using Data.models.Request.Invoice.Delete;
using Data.models.Request.Invoice.Retrieve;
using Data.models.Request.Invoice.Update;
using Data.services.Base;
using Data.services.Result;
using Data.services.Delegate;
using Common.functions.Security;
using Xamarin.Essentials;
using static Data.models.Security.SSLPinningKeys;

#endregion

namespace Bussiness.Facade
{
    /// <summary>
    /// Stateless facade: it holds no fields, and every public method builds a fresh request and
    /// returns whatever ServiceResponse the shared InvoiceServiceDelegate.Instance produces.
    /// </summary>
    public class InvoiceBusinessFacade : BusinessBase<InvoiceBusinessFacade>
    {
        /// <summary>
        /// Runs on each construction and sets SSL values on the shared delegate instance, not on
        /// this object, so the setting applies to every later invoice call made through that
        /// delegate.
        /// </summary>
        public InvoiceBusinessFacade()
        {
            if(DeviceInfo.Platform == DevicePlatform.iOS){
                // Only on iOS are the keys read through SecurityHelper.ReadAllKeys, and they are
                // handed to the delegate as returned.
                var codeSigningKeyChain = SecurityHelper.ReadAllKeys();
                InvoiceServiceDelegate.Instance.SetSSLValues(codeSigningKeyChain);
            }else{
                // Every platform other than iOS passes null instead of a key set.
                InvoiceServiceDelegate.Instance.SetSSLValues(null);
            }
        }


        #region subscribeDigitalInvoice

        /// <summary>
        ///  Llama al servicio subscribeDigitalInvoice que hace que la factura del cliente se cambie a sólo digital
        /// </summary>
        public async Task<ServiceResponse> SubcribeDigitalInvoice(string NumeroSuministro, string CodigoEmpresa, string Username, string EmailPrincipal, string Relacion, string BloqueoSuscripcion, string Consentimiento)
        {

            // The supply number is replaced by its SupplyCOLCast form before any other step, so
            // the request body carries the cast value rather than the caller's raw input.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);

            // A true result means the check failed; the method then returns early and the service
            // is never called.
            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                // This failure response is built locally and returned without any network call, so
                // callers get the same shape whether validation or the service failed.
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            SubscribeDigitalInvoiceRequest request = new SubscribeDigitalInvoiceRequest();

            // The single-argument PrepareHeader overload is used here; historical invoices, bill,
            // express invoice and calendar use overloads with extra arguments.
            Header headerRequest = PrepareHeader("subscribeDigitalInvoice");

            SubscribeDigitalInvoiceBody bodyRequest = PrepareBodySubCribeDigitalInvoice(NumeroSuministro, CodigoEmpresa, Username, EmailPrincipal, Relacion, BloqueoSuscripcion, Consentimiento);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // There is no try/catch in this method, so an exception from the delegate propagates
            // to whoever awaits the task; the delegate's response is returned unchanged.
            var subcribeDigitalInvoiceResponse = await InvoiceServiceDelegate.Instance.SubcribeDigitalInvoice(request);
            response = subcribeDigitalInvoiceResponse;

            return response;
        }

        /// <summary>
        ///  Llama al servicio unSubscribeDigitalInvoice que hace que la factura del cliente se cambie a impresa
        /// </summary>
        public async Task<ServiceResponse> UnbcribeDigitalInvoice(string Username, string NumeroSuministro, string EmailPrincipal)
        {
            // Same sequence as subscribe: cast the supply number, check country parameters, build
            // header and body, send.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);

            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            UnsubscribeDigitalInvoiceRequest request = new UnsubscribeDigitalInvoiceRequest();

            Header headerRequest = PrepareHeader("unSubscribeDigitalInvoice");

            // Username comes first in both this method's parameters and the body helper's, unlike
            // the subscribe method, which starts with the supply number.
            UnsubscribeDigitalInvoiceBody bodyRequest = PrepareBodyUnsubCribeDigitalInvoice(Username, NumeroSuministro, EmailPrincipal);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // Exceptions from the delegate are not caught here and reach the awaiting caller.
            var unsubcribeDigitalInvoiceResponse = await InvoiceServiceDelegate.Instance.UnsubscribeDigitalInvoice(request);
            response = unsubcribeDigitalInvoiceResponse;

            return response;
        }

        /// <summary>
        ///  Llama al servicio getDigitalInvoicesStatus que comprueba si el suministro ya está suscrito o no
        /// </summary>
        public async Task<ServiceResponse> GetDigitalInvoiceStatus(string Username, string NumeroSuministro, string CodigoEmpresa = "8")
        {

            // Unlike the other supply-number methods, NumeroSuministro is sent as received,
            // without SupplyCOLCast, and CodigoEmpresa is "8" when the caller omits it.
            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            GetDigitalInvoicesStatusRequest request = new GetDigitalInvoicesStatusRequest();

            Header headerRequest = PrepareHeader("getDigitalInvoicesStatus");

            GetDigitalInvoicesStatusBody bodyRequest = PrepareBodyGetDigitalInvoiceStatus(Username, NumeroSuministro, CodigoEmpresa);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // The delegate result becomes the return value as-is; nothing in the response is
            // inspected or changed here.
            var getDigitalInvoiceStatus = await InvoiceServiceDelegate.Instance.GetDigitalInvoicesStatus(request);
            response = getDigitalInvoiceStatus;

            return response;
        }

        /// <summary>
        ///  Llama al servicio getHistoricalInvoices para obtener el histórico de facturación
        /// </summary>
        public async Task<ServiceResponse> GetHistoricalInvoices(string supplyNumber,
                                                                 string startDate,
                                                                 string endDate,
                                                                 string companyCode = "CO10")
        {
            // The cast happens outside the try block, so an exception thrown by SupplyCOLCast is
            // not caught by the handler below.
            supplyNumber = ValidationUtility.SupplyCOLCast(supplyNumber);

            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            // The try covers header and body construction and the delegate call. On any exception
            // the method logs it and returns the ServiceResponse created above, which has nothing
            // set on it in this method.
            try
            {
                if (mandatoryParams)
                {
                    response.Success = false;
                    response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                    return response;
                }
                GetHistoricalInvoicesRequest request = new GetHistoricalInvoicesRequest();

                // Three-argument header overload, passing "OH" and 5 through to PrepareHeader.
                Header headerRequest = PrepareHeader("getHistoricalInvoices", "OH",5);

                // companyCode is "CO10" when omitted, while GetDigitalInvoiceStatus defaults its
                // company code to "8", so the two services receive different codes unless callers
                // pass one.
                GetHistoricalInvoicesBody bodyRequest = PrepareBodyGetHistoricalInvoicesRequest(supplyNumber, startDate, endDate, companyCode);

                request.Body = bodyRequest;
                request.Header = headerRequest;

                response = await InvoiceServiceDelegate.Instance.GetHistoricalInvoices(request);

            }
            catch (Exception ex)
            {

                // The exception is only written to the console; the caller sees no exception and
                // must check the returned response instead.
                System.Console.WriteLine("GetHistoricalInvoices - Exception : " + ex.ToString());

            }


            return response;
        }
        #endregion

        #region Prepare Bodies Methods

        /// <summary>
        /// Metodo que Prepara el body de suscribir factura digital
        /// </summary>
        private static SubscribeDigitalInvoiceBody PrepareBodySubCribeDigitalInvoice(string NumeroSuministro, string CodigoEmpresa, string Username, string EmailPrincipal, string Relacion, string BloqueoSuscripcion, string Consentimiento)
        {
            // EvvanixID() is called again for every body built, so each request gets the value
            // returned at build time.
            var body = new SubscribeDigitalInvoiceBody
            {
                NumeroSuministro = NumeroSuministro,
                Username = Username,
                EmailPrincipal = EmailPrincipal,
                Consentimiento = Consentimiento,
                evvanixID = BusinessConstants.EvvanixID(),
            };

            return body;
        }

        /// <summary>
        /// Metodo que Prepara el body de desuscribir factura digital
        /// </summary>
        private static UnsubscribeDigitalInvoiceBody PrepareBodyUnsubCribeDigitalInvoice(string Username, string NumeroSuministro, string EmailPrincipal)
        {
            // Same field set as the subscribe body minus consent, with the identifier computed per
            // call.
            var body = new UnsubscribeDigitalInvoiceBody
            {
                NumeroSuministro = NumeroSuministro,
                EmailPrincipal = EmailPrincipal,
                Username = Username,
                evvanixID = BusinessConstants.EvvanixID()
            };

            return body;
        }

        /// <summary>
        /// Metodo que Prepara el body de obtener la información de status digital del suministro
        /// </summary>
        private static GetDigitalInvoicesStatusBody PrepareBodyGetDigitalInvoiceStatus(string Username, string NumeroSuministro, string CodigoEmpresa)
        {
            // CodigoEmpresa comes straight from GetDigitalInvoiceStatus, so it is "8" unless that
            // caller supplied another code.
            var body = new GetDigitalInvoicesStatusBody
            {
                Username = Username,
                NumeroSuministro = NumeroSuministro,
                CodigoEmpresa = CodigoEmpresa,
                evvanixID = BusinessConstants.EvvanixID()
            };

            return body;
        }

        /// <summary>
        /// Metodo que Prepara el body de obtener la información de la factura histórica
        /// </summary>
        private static GetHistoricalInvoicesBody PrepareBodyGetHistoricalInvoicesRequest(string supplyNumber, string startDate, string endDate, string companyCode)
        {
            // This body has no evvanixID, unlike the subscribe, status and detail bodies.
            GetHistoricalInvoicesBody body =  new GetHistoricalInvoicesBody
            {
                NumeroSuministro = supplyNumber,
                CodigoEmpresa = companyCode,
                FechaInicio = startDate,
                FechaFin = endDate

            };

            return body;
        }

        /// <summary>
        /// Metodo que Prepara el body de obtener la fecha de vencimiento del suministro
        /// </summary>
        private static GetInvoiceExpiryDateBody PrepareGetInvoiceExpiryDate(string NumeroSuministro)
        {
            // The body is built as JSON text and deserialized rather than with an object
            // initializer. JsonConvert.ToString quotes and escapes the value, so a supply number
            // written as 12"3 is emitted as "12\"3" and a null string becomes the JSON literal
            // null.
            var jsonBody = "{\r\n" +
                 "\"Body\": {\r\n" +
                 "    \"NumeroSuministro\": " + JsonConvert.ToString(NumeroSuministro) + ",\r\n" +
                 "  }\r\n" +
                 "}\r\n";
            // Newtonsoft's DeserializeObject turns that text into the body type; the result is
            // used as the request body without further changes.
            var body = JsonConvert.DeserializeObject<GetInvoiceExpiryDateBody>(jsonBody);
            return body;
        }

        /// <summary>
        /// Metodo que prepara el body de la petición de detalles de la factura.
        /// </summary>
        private static GetInvoicesDetailBody PrepareGetInvoicesDetail(string NumeroSuministro, string NumeroFactura, string Username)
        {
            // Only this body carries the invoice number, alongside supply number, user and the
            // per-call evvanix ID.
            var body = new GetInvoicesDetailBody
            {
                NumeroFactura = NumeroFactura,
                Username = Username,
                NumeroSuministro = NumeroSuministro,
                evvanixID = BusinessConstants.EvvanixID()
            };

            return body;
        }

        /// <summary>
        /// Metodo que Prepara el body de actualizar suministro con fecha de vencimiento
        /// </summary>
        private static SetInvoiceExpiryDateBody PrepareSetInvoiceExpiryDate(string NumeroSuministro,
                                                                            string NombreContacto,
                                                                            string TipoDocumento,
                                                                            string NumeroDocumento,
                                                                            string Cumpleanos,
                                                                            string NuevaFechaCaducidad)
        {
            // Same text-then-deserialize approach, with each of the six values escaped by
            // JsonConvert.ToString, so a quote or backslash in a contact name or date stays inside
            // its JSON string.
            var jsonBody = "{\r\n" +
                        "\"Body\": {\r\n" +
                        "    \"NumeroSuministro\": " + JsonConvert.ToString(NumeroSuministro) + ",\r\n" +
                        "    \"NombreContacto\": " + JsonConvert.ToString(NombreContacto) + ",\r\n" +
                        "  \"TipoDocumento\": " + JsonConvert.ToString(TipoDocumento) + ",\r\n" +
                        "    \"NumeroDocumento\": " + JsonConvert.ToString(NumeroDocumento) + ",\r\n" +
                        "    \"Cumpleanos\":" + JsonConvert.ToString(Cumpleanos) + ",\r\n" +
                        "    \"NuevaFechaCaducidad\": " + JsonConvert.ToString(NuevaFechaCaducidad) + "\r\n" +
                        "  }\r\n" +
                        "}\r\n";
            // The deserialized object is returned directly and becomes the request body in
            // SetInvoiceExpiryDate.
            var body = JsonConvert.DeserializeObject<SetInvoiceExpiryDateBody>(jsonBody);
            return body;
        }

        /// <summary>
        /// Metodo que prepara el body de actualizar la factura digital 
        /// </summary>
        private static UpdateDigitalInvoiceBody PrepareUpdateDigitalInvoice(string UserName, string NumeroSuministro, string EmailPrincipal, string Consentimiento)
        {
            // CodigoEmpresa is fixed to "8" here, matching the status call's default, and callers
            // of UpdateDigitalInvoice cannot change it.
            var body = new UpdateDigitalInvoiceBody
            {
                NumeroSuministro = NumeroSuministro,
                Username = UserName,
                Consentimiento = Consentimiento,
                EmailPrincipal = EmailPrincipal,
                CodigoEmpresa = "8",
                evvanixID = BusinessConstants.EvvanixID()
            };

            return body;
        }


        #endregion

        #region Update Digital Invoice
        /// <summary>
        /// Llama al servicio updateDigitalInvoice para que se actualice la factura digital
        /// </summary>
        public async Task<ServiceResponse> UpdateDigitalInvoice(string NumeroSuministro, string UserName, string EmailPrincipal, string Consentimiento)
        {
            // The supply number is cast before validation, as in the other update and query
            // methods.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);

            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            UpdateDigitalInvoiceRequest request = new UpdateDigitalInvoiceRequest();

            Header headerRequest = PrepareHeader("updateDigitalInvoice");

            // The arguments are reordered: this method takes NumeroSuministro first, but
            // PrepareUpdateDigitalInvoice expects UserName first.
            UpdateDigitalInvoiceBody bodyRequest = PrepareUpdateDigitalInvoice(UserName, NumeroSuministro, EmailPrincipal, Consentimiento);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // No try/catch here, so delegate exceptions propagate to the awaiting caller.
            var updateDigitalInvoiceResponse = await InvoiceServiceDelegate.Instance.UpdateDigitalInvoice(request);
            response = updateDigitalInvoiceResponse;

            return response;
        }

        #endregion

        #region GetInvoicesExpiryDate

        /// <summary>
        /// Llama al servicio getInvoiceExpiryDate de obtener la fecha de vencimiento del usuario
        /// </summary>
        public async Task<ServiceResponse> GetInvoicesExpiryDate(string NumeroSuministro)
        {
            // Only the supply number is needed; after casting, it is the sole value in the
            // JSON-built body.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);

            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            GetInvoiceExpiryDateRequest request = new GetInvoiceExpiryDateRequest();

            Header headerRequest = PrepareHeader("getInvoiceExpiryDate");

            // This body is built from JSON text in PrepareGetInvoiceExpiryDate rather than with an
            // initializer.
            GetInvoiceExpiryDateBody bodyRequest = PrepareGetInvoiceExpiryDate(NumeroSuministro);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // The delegate's response is returned without inspection.
            var getInvoicesExpiryDateResponse = await InvoiceServiceDelegate.Instance.GetInvoiceExpiryDate(request);
            response = getInvoicesExpiryDateResponse;
            return response;
        }
        #endregion

        #region getInvoicesDetail
        /// <summary>
        /// Llama al servicio de obtener detalles de la factura
        /// </summary>
        /// <param name="NumeroFactura">Número que identifica la factura</param>
        /// <param name="Username">Número que identifica al cliente</param>
        /// <param name="NumeroSuministro">Número de suministro de luz</param>
        public async Task<ServiceResponse> GetInvoicesDetail(string NumeroFactura, string Username, string NumeroSuministro)
        {
            // The supply number is cast before validation so the detail body carries the
            // normalized value.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);

            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            GetInvoicesDetailRequest request = new GetInvoicesDetailRequest();

            Header headerRequest = PrepareHeader("getDigitalInvoiceDetail");

            // This method's parameters start with NumeroFactura, but PrepareGetInvoicesDetail
            // expects the supply number first, so the order is rearranged here.
            GetInvoicesDetailBody bodyRequest = PrepareGetInvoicesDetail(NumeroSuministro, NumeroFactura, Username);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // Exceptions from the delegate are not caught in this method.
            var getInvoicesDetailResponse = await InvoiceServiceDelegate.Instance.GetInvoicesDetail(request);
            response = getInvoicesDetailResponse;
            return response;
        }
        #endregion

        #region setInvoiceExpiryDate

        /// <summary>
        /// Llama al servicio de Actualizar el suministro con fecha de vencimiento
        /// </summary>
        public async Task<ServiceResponse> SetInvoiceExpiryDate(string NumeroSuministro,
                                                                string NombreContacto,
                                                                string TipoDocumento,
                                                                string NumeroDocumento,
                                                                string Cumpleanos,
                                                               string NuevaFechaCaducidad)
        {
            // Only the supply number is cast; the contact, document and date strings go into the
            // body as given.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);

            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            SetInvoiceExpiryDateRequest request = new SetInvoiceExpiryDateRequest();

            Header headerRequest = PrepareHeader("setInvoiceExpiryDate");

            // All six values end up in the JSON text built by PrepareSetInvoiceExpiryDate, escaped
            // one by one.
            SetInvoiceExpiryDateBody bodyRequest = PrepareSetInvoiceExpiryDate(NumeroSuministro, NombreContacto, TipoDocumento, NumeroDocumento, Cumpleanos, NuevaFechaCaducidad);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // The delegate's response is passed back unchanged; failures inside it surface through
            // that response or as exceptions to the caller.
            var setInvoicesExpiryDateResponse = await InvoiceServiceDelegate.Instance.SetInvoiceExpiryDate(request);

            response = setInvoicesExpiryDateResponse;
            return response;
        }
        #endregion

        #region getBill

        /// <summary>
        /// Llama al servicio de getbill
        /// </summary>
        public async Task<ServiceResponse> GetBill(string FechaCorte,string NumeroSuministro)
        {
            // The cast happens before the try block, so an exception from it is not handled by the
            // catch below.
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
            var response = new ServiceResponse();
            var mandatoryParams = ValidateCountryParams();

            // The try covers the validation branch, request building and the delegate call; any
            // exception leaves the response as it was created above.
            try
            {
                if (mandatoryParams)
                {
                    response.Success = false;
                    response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                    return response;
                }

                var request = new GetBillRequest();

                // Two-argument header overload, passing 1 alongside the operation name.
                var headerRequest = PrepareHeader("getBill", 1);

                var bodyRequest = PrepareGetBill(FechaCorte, NumeroSuministro);

                request.Body = bodyRequest;
                request.Header = headerRequest;

                response = await InvoiceServiceDelegate.Instance.GetBill(request);

            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller gets the unfilled ServiceResponse and
                // no exception.
                System.Console.WriteLine("GetBill - Exception : " + ex.ToString());
            }

            return response;

        }

        /// <summary>
        /// The cut-off date goes into FechaCorte and the cast supply number into SuministroDV;
        /// unlike most bodies here, no evvanix ID is set.
        /// </summary>
        private GetBillBody PrepareGetBill(string fechaCorte, string numeroSuministro) => new GetBillBody { FechaCorte = fechaCorte, SuministroDV = numeroSuministro };

        #endregion

        #region GetExpressInvoice

        /// <summary>
        /// Llama al servicio de getFacturaExpress, para la información de facturata express
        /// </summary>
        public async Task<ServiceResponse> GetExpressInvoice(string billNumber, string numberSupply)
        {
            // The supply number is cast before validation and is later sent as the contract
            // account.
            numberSupply = ValidationUtility.SupplyCOLCast(numberSupply);

            var mandatoryParams = ValidateCountryParams();
            var response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }


            var request = new GetExpressInvoiceRequest();

            // Header built with "COLSAP" and 7 passed through to the three-argument PrepareHeader
            // overload.
            var headerRequest = PrepareHeader("getFacturaExpress","COLSAP",7);

            var bodyRequest = PrepareGetExpressInvoice(billNumber, numberSupply);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // No try/catch here, unlike GetBill and GetCalendar, so delegate exceptions reach the
            // caller.
            response = await InvoiceServiceDelegate.Instance.GetExpressInvoice(request);

            return response;

        }

        /// <summary>
        /// The bill number goes into Nfactura and the cast supply number into CuentaContrato; no
        /// evvanix ID is added.
        /// </summary>
        private GetExpressInvoiceBody PrepareGetExpressInvoice(string billNumber, string numberSupply) => new GetExpressInvoiceBody { Nfactura = billNumber, CuentaContrato = numberSupply };

        #endregion

        #region getinvoiceCalendar

        /// <summary>
        /// Llama al servicio de getinvoiceCalendar para obtener el calendario de facturaciòn
        /// </summary>
        public async Task<ServiceResponse> GetCalendar(string mounth, string cycle, string Sucursal)
        {
             // No supply number is involved, so there is no SupplyCOLCast step before validation.
             var mandatoryParams = ValidateCountryParams();
             var response = new ServiceResponse();

            try
            {
                if (mandatoryParams)
                {
                    response.Success = false;
                    response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                    return response;
                }

                var request = new GetCalendarRequest();

                // Three-argument overload with "OH" and 8, the same prefix as historical invoices
                // but a different number.
                var headerRequest = PrepareHeader("getinvoiceCalendar", "OH",8);

                // Sucursal is received by the helper as its node parameter and stored back as
                // Sucursal.
                var bodyRequest = PrepareGetCalendarRequest(mounth, cycle, Sucursal);

                request.Body = bodyRequest;
                request.Header = headerRequest;

                response = await InvoiceServiceDelegate.Instance.GetCalendar(request);
            }
            catch (Exception ex)
            {


                // Logged and swallowed; the empty ServiceResponse created above is returned.
                System.Console.WriteLine("GetCalendar - Exception : " + ex.ToString());

            }
            return response;
        }

        /// <summary>
        /// The year is not a parameter; it comes from the device clock. For example, a call made in
        /// January with mounth "12" asks for December of the new year, not the one that just ended.
        /// </summary>
        private static GetCalendarRequestBody PrepareGetCalendarRequest(string mounth, string cycle,string node)
        {

            var calendarRequestBody = new GetCalendarRequestBody();

            // If building the initializer throws, the exception is logged and the empty
            // GetCalendarRequestBody created above is returned instead.
            try
            {
                calendarRequestBody = new GetCalendarRequestBody
                {

                    Mes = mounth,
                    Anio = DateTime.Now.Year.ToString(),
                    Ciclo = cycle,
                    Sucursal = node
                };


            }
            catch (Exception ex)
            {


                // Only logs; the caller still receives a body object and sends it.
                System.Console.WriteLine("PrepareGetCalendarRequest - Exception : " + ex.ToString());

            }
            return calendarRequestBody;
        }

        #endregion


    }

}
