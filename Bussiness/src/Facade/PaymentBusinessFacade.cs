/*
 * Builds request objects for payment operations (payment history, receipts, payment points,
 * receipt creation, new payment dates and ATS create/validate) and sends each one through the
 * shared PaymentServiceDelegate, returning its ServiceResponse. Every public method follows the
 * same order: optionally normalise the supply number with SupplyCOLCast, stop early with a failed
 * response if ValidateCountryParams reports true, build a header with an inherited PrepareHeader
 * overload, build a body, then await the delegate call. The constructor configures the delegate's
 * SSL values before any of these calls run. Several bodies carry fixed company or process codes
 * instead of caller input.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Common.functions;
using Common.functions.Security;
using Data.models.Request;
using Data.models.Request.Debt.Create;
using Data.models.Request.Payment.Create;
using Data.models.Request.Payment.Retrieve;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
    public class PaymentBusinessFacade : BusinessBase<PaymentBusinessFacade>
    {
        /// <summary>
        /// Runs on every construction and reconfigures the shared delegate instance. On iOS the
        /// keys from SecurityHelper.ReadAllKeys are passed in; on all other platforms null is
        /// passed.
        /// </summary>
        public PaymentBusinessFacade()
        {
            // Set SSL Values
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                PaymentServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                PaymentServiceDelegate.Instance.SetSSLValues(null);
            }
        }

        /// <summary>
        /// Sends the supply number, start date and end date as given; the dates are not parsed or
        /// checked here.
        /// </summary>
        public async Task<ServiceResponse> HistoricalPayments(string supplyNumber, string startDate, string endDate)
        {

            // Normalisation happens before validation, so even a call that fails validation has
            // already rewritten the local supply number.
            supplyNumber = ValidationUtility.SupplyCOLCast(supplyNumber);
            // A true result means the call is rejected: a failed response with the minimal-params
            // message is returned and the service is never contacted.
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            var getHistoricalPaymentsResquest = new Data.models.Request.Payment.Retrieve.GetHistoricalPaymentsRequestFaro();

            // Uses the overload taking the operation name, the origin "OH" and a number, unlike
            // PaymentReceipt and GetPaymentPoints, which pass only a name and a number.
            var header = PrepareHeader("getHistoricalPayments", "OH", 4);
            var body = PrepareBodyHistoricalPayments(supplyNumber, startDate, endDate);
            getHistoricalPaymentsResquest.Body = body;
            getHistoricalPaymentsResquest.Header = header;
            return await PaymentServiceDelegate.Instance.GetHistoricalPayment(getHistoricalPaymentsResquest);
        }
        /// <summary>
        /// The company code is fixed at "CO10" whatever the caller's context.
        /// </summary>
        static GetHistoricalPaymentsBodyFaro PrepareBodyHistoricalPayments(string supplyNumber, string startDate, string endDate)
        {
            var body = new Data.models.Request.Payment.Retrieve.GetHistoricalPaymentsBodyFaro
            {

                NumeroSuministro = supplyNumber,
                FechaInicio = startDate,
                FechaFin = endDate,
                 CodigoEmpresa = "CO10"

            };

            return body;
        }

        /// <summary>
        /// Most arguments are forwarded to PrepareBodyPaymentReceipt; the CodigoEmpresa argument is
        /// accepted but does not reach the request body.
        /// </summary>
        public async Task<ServiceResponse> PaymentReceipt(string NumeroSuministro, string CodigoEmpresa, string IdTransaccion,
        string Tipo, int Company_id_collector, string  FechaPago, string Monto, int TotalCart, string eMail )
        {
        
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            var getPaymentReceiptRequest = new GetPaymentsReceiptRequest();

            var header = PrepareHeader("getPaymentReceipt", 0);
            var body = PrepareBodyPaymentReceipt(NumeroSuministro, CodigoEmpresa, IdTransaccion,
            Tipo, Company_id_collector, FechaPago, Monto, TotalCart, eMail);
            getPaymentReceiptRequest.Body = body;
            getPaymentReceiptRequest.Header = header;
            return await PaymentServiceDelegate.Instance.GetPaymentReceipt(getPaymentReceiptRequest);
        }
         /// <summary>
         /// Builds the body as a JObject and then deserialises its JSON text into
         /// GetPaymentReceiptBody, so fields are matched by Newtonsoft's property-name rules.
         /// </summary>
         static GetPaymentReceiptBody PrepareBodyPaymentReceipt(string NumeroSuministro, string CodigoEmpresa, string IdTransaccion,
        string Tipo, int Company_id_collector, string  FechaPago, string Monto, int TotalCart, string eMail )
        {

            // Null strings become "" so every key is present in the JSON; for example a null eMail
            // is sent as "eMail": "". The two integers stay numeric, and CodigoEmpresa is written
            // as the fixed "8".
            var json = new JObject
            {
                ["NumeroSuministro"] = NumeroSuministro ?? string.Empty,
                ["CodigoEmpresa"] = "8",
                ["IdTransaccion"] = IdTransaccion ?? string.Empty,
                ["Tipo"] = Tipo ?? string.Empty,
                ["Company_id_collector"] = Company_id_collector,
                ["FechaPago"] = FechaPago ?? string.Empty,
                ["Monto"] = Monto ?? string.Empty,
                ["TotalCart"] = TotalCart,
                ["eMail"] = eMail ?? string.Empty
            }.ToString();
            var body = JsonConvert.DeserializeObject<GetPaymentReceiptBody>(json);

            return body;
        }
        /// <summary>
        /// Unlike most other methods, no supply number is involved, so there is no SupplyCOLCast
        /// step.
        /// </summary>
        public async Task<ServiceResponse> GetPaymentPoints(string CodigoMunicipio, string Direccion, string Tipo)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            var getGetPaymentPointsRequest = new GetPaymentPointsRequest();

            var header = PrepareHeader("getPaymentPoints", 0);
            var body = PrepareBodyGetPaymentPoints(CodigoMunicipio, Direccion, Tipo);
            getGetPaymentPointsRequest.Body = body;
            getGetPaymentPointsRequest.Header = header;
            return await PaymentServiceDelegate.Instance.GetPaymentPoints(getGetPaymentPointsRequest);
        }
        /// <summary>
        /// Uses the same JObject-to-typed-body round trip as PrepareBodyPaymentReceipt, with nulls
        /// replaced by "".
        /// </summary>
        static GetPaymentPointsBody PrepareBodyGetPaymentPoints(string CodigoMunicipio, string Direccion, string Tipo)
        {

        var json = new JObject
            {
                ["CodigoMunicipio"] = CodigoMunicipio ?? string.Empty,
                ["Direccion"] = Direccion ?? string.Empty,
                ["Tipo"] = Tipo ?? string.Empty
            }.ToString();

            var body = JsonConvert.DeserializeObject<GetPaymentPointsBody>(json);

            return body;
        }
        /// <summary>
        /// The caller builds the body; this method changes it in place by normalising its
        /// NumeroSuministro, so the caller's object is modified even when validation then fails.
        /// </summary>
        public async Task<ServiceResponse> CreatePaymentReceipt(CreatePaymentReceiptRequestBodyFaro body, string dateTime, string idPeticion)
        {
            body.NumeroSuministro = ValidationUtility.SupplyCOLCast(body.NumeroSuministro);
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            var createPaymentReceiptFaro = new CreatePaymentReceiptRequestFaro();
            //Header
            var header = PrepareHeader("createPaymentReceipt", dateTime, idPeticion, 4);
            //Body

            createPaymentReceiptFaro.Body = body;

            createPaymentReceiptFaro.Header = header;
            // Assigned after PrepareHeader, so "OH" replaces whatever origin that overload set.
            createPaymentReceiptFaro.Header.SistemaOrigen = "OH";

            return await PaymentServiceDelegate.Instance.CreatePaymentReceipt(createPaymentReceiptFaro);
        }

        // ************* Diferir Corte *************
        public async Task<ServiceResponse> CreateNewPaymentDate(string supplyNumber)
        {
            // The supply number is sent exactly as received, without SupplyCOLCast.
            ServiceResponse response = new ServiceResponse();
            if (ValidateCountryParams())
            {
                response.Success = false;
                response.Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            // The header uses the operation name "CreateFecha" with the number 1; the body carries
            // only the supply number.
            var createNewPaymentDateRequest = new CreateNewPaymentDateRequest
            {
                Header = PrepareHeader("CreateFecha", 1),
                Body = new CreateNewPaymentDateBody
                {
                    NumeroSuministro = supplyNumber
                },
            };

            var createNewPaymentDate = await PaymentServiceDelegate.Instance.CreateNewPaymentDate(createNewPaymentDateRequest);

            return createNewPaymentDate;
        }

        // ************* ATS CREATE *************
        public async Task<ServiceResponse> CreateAts(string supplyNumber, string initialDate, string newDate, string caseNumber)
        {
            // Same early-exit rule as the other methods: a true result from ValidateCountryParams
            // returns a failed response before any request is built.
            ServiceResponse response = new ServiceResponse();
            if (ValidateCountryParams())
            {
                response.Success = false;
                response.Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            // The caller's dates and case number are passed straight into the body builder, with
            // no parsing or normalisation.
            CreateAtsRequestFaro createAtsRequestFaro = new CreateAtsRequestFaro
            {
                Header = PrepareHeader("CreateATS",
                                       5),
                Body = PrepareBodyCreateAtsRequest(supplyNumber, initialDate, newDate, caseNumber)
            };

            var createAts = await PaymentServiceDelegate.Instance.CreateAts(createAtsRequestFaro);

            return createAts;
        }

        /// <summary>
        /// The supply number goes into CuentaContrato. The company code "CO10", blocking-object
        /// type "06" and process "082" are fixed here, and only the dates and case number vary.
        /// </summary>
        static CreateAtsBodyFaro PrepareBodyCreateAtsRequest(string supplyNumber, string dateInitialParse, string dateFinalParse, string caseNumber)
        {
            var createAtsBodyFaro = new CreateAtsBodyFaro
            {
                CodigoEmpresa = "CO10",
                CuentaContrato = supplyNumber,
                TipoObjetoBloqueo = "06",
                Proceso = "082",
                FechaInicial = dateInitialParse,
                FechaFinal = dateFinalParse,
                NumeroCaso = caseNumber
            };

            return createAtsBodyFaro;
        }

        // ************* ATS GET *************
        public async Task<ServiceResponse> GetValidateATS(string supplyNumber)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }

            // As in CreateAts, the supply number is not passed through SupplyCOLCast before it is
            // sent.
            var getValidateATSRequest = new GetValidateATSRequest();

            var header = PrepareHeader("getValidateATS", "OH", 4);
            var body = PrepareBodyGetValidateATS(supplyNumber);
            getValidateATSRequest.Body = body;
            getValidateATSRequest.Header = header;

            return await PaymentServiceDelegate.Instance.GetValidateATS(getValidateATSRequest);
        }

        /// <summary>
        /// Only the account and the fixed "CO10" company code are sent.
        /// </summary>
        static GetValidateATSBody PrepareBodyGetValidateATS(string supplyNumber)
        {
            var bodyRequest = new GetValidateATSBody
            {
                CuentaContrato = supplyNumber,
                CodigoEmpresa = "CO10"
            };

            return bodyRequest;
        }
    }
}
