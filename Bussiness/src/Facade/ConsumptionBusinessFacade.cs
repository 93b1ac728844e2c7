/*
 * Builds and sends consumption queries to ConsumptionServiceDelegate for a supply number:
 * historical consumption, consumption over a date range, minimum and maximum consumption, the
 * smart meter lookup and hourly-band consumption. Every public method follows the same path. It
 * normalises the supply number with ValidationUtility.SupplyCOLCast, then calls
 * ValidateCountryParams. It then either returns a failed ServiceResponse or builds a header and
 * body, attaches them to a request and awaits the delegate. The constructor sets the SSL values on
 * the delegate's shared Instance, so that setup is in place before any of these calls.
 */
using System.Threading.Tasks;
using Bussiness.Properties;
using Data.models.Request;
using Data.models.Request.Consumption.Retrieve;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Bussiness.Base;
using Xamarin.Essentials;
using Common.functions;
using Common.functions.Security;
using Common.functions;

namespace Bussiness.Facade
{
    public class ConsumptionBusinessFacade : BusinessBase<ConsumptionBusinessFacade>
    {
        /// <summary>
        /// On iOS the keys read by SecurityHelper.ReadAllKeys are handed to the shared delegate,
        /// and on other platforms null is passed instead; because the delegate is a singleton, each
        /// new facade repeats this setup on the same instance.
        /// </summary>
        public ConsumptionBusinessFacade()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                ConsumptionServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                ConsumptionServiceDelegate.Instance.SetSSLValues(null);
            }
        }

        /// <summary>
        /// The delegate's response is returned unchanged on the success path, and companyCode falls
        /// back to "CO10" when the caller omits it.
        /// </summary>
        public async Task<ServiceResponse> GetHistoricalConsumption(string supplyNumber, string startPeriod, string endPeriod, string companyCode = "CO10")
        {
            // The supply number is cast before the country check, so it is rewritten even when the
            // call then stops early.
            supplyNumber = ValidationUtility.SupplyCOLCast(supplyNumber);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            // A true result from ValidateCountryParams ends the call with Success false and
            // ERROR_MINIMAL_PARAMS, and no request is sent.
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetHistoricalConsumptionsRequestFaro();
                // Unlike the other queries in this class, which use "COL", this header uses "OH"
                // with the value 5.
                var header = PrepareHeader("getHistoricalConsumptions", "OH", 5);
                var body = PrepareBodyGetHistoricalConsumption(supplyNumber, startPeriod, endPeriod, companyCode);
                request.Body = body;
                request.Header = header;
                // The second argument here is "UNDEFINED", while every other call in this class
                // passes "CO".
                var result = await ConsumptionServiceDelegate.Instance.HistoricalConsumptions(request, "UNDEFINED");
                return result;
            }
            // Reached only when the country check fails, because the other branch has already
            // returned the delegate's result.
            return response;
        }

        /// <summary>
        /// Copies the four arguments into the request body as they are, with no checks on the
        /// period strings.
        /// </summary>
        private static GetHistoricalConsumptionsBodyFaro PrepareBodyGetHistoricalConsumption(string supplyNumber, string startPeriod, string endPeriod, string companyCode)
        {
                var body = new GetHistoricalConsumptionsBodyFaro
                {
                    NumeroSuministro = supplyNumber,
                    PeriodoInicio = startPeriod,
                    PeriodoFin = endPeriod,
                    CodigoEmpresa = companyCode
                };
                return body;
        }

        /// <summary>
        /// The periodicity and both dates are passed through as strings without parsing, so their
        /// format has to match what the service expects.
        /// </summary>
        public async Task<ServiceResponse> GetConsumoRangoFecha(string numeroSuministro, string periodicidad, string fechaInicial, string fechaFinal)
        {
            numeroSuministro = ValidationUtility.SupplyCOLCast(numeroSuministro);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetConsumptionDateRangeRequest();
                // Uses operation "getConsumoRangoFecha" with "COL" and 9, the same pairing used by
                // the minimum/maximum and hourly-band queries.
                var header = PrepareHeader("getConsumoRangoFecha", "COL", 9);
                var body = PrepareBodyGetConsumptionsDateRange(numeroSuministro, periodicidad, fechaInicial, fechaFinal);
                request.Body = body;
                request.Header = header;
                var result = await ConsumptionServiceDelegate.Instance.ConsumptionsDateRange(request, "CO");
                return result;
            }
            return response;
        }

        private static GetConsumptionDateRangeBody PrepareBodyGetConsumptionsDateRange(string numeroSuministro, string periodicidad, string fechaInicial, string fechaFinal)
        {
            var body = new GetConsumptionDateRangeBody
            {
                nro_suministro = numeroSuministro,
                periodicidad = periodicidad,
                fecha_inicial = fechaInicial,
                fecha_final = fechaFinal
            };
            return body;
        }

        /// <summary>
        /// Follows the same cast, check, build and send sequence as the date-range query, but the
        /// body has no periodicity field.
        /// </summary>
        public async Task<ServiceResponse> GetMinimoMaximo(string numeroSuministro, string fechaInicial, string fechaFinal)
        {
            numeroSuministro = ValidationUtility.SupplyCOLCast(numeroSuministro);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetMinimumMaximumConsumptionRequest();
                // The operation name "getConsumoMinimoMaximo" selects the minimum/maximum query,
                // while the header keeps the "COL"/9 pair of the other range calls.
                var header = PrepareHeader("getConsumoMinimoMaximo", "COL", 9);
                var body = PrepareBodyGetMinimumMaximumConsumption(numeroSuministro, fechaInicial, fechaFinal);
                request.Body = body;
                request.Header = header;
                var result = await ConsumptionServiceDelegate.Instance.MinimumMaximumConsumption(request, "CO");
                return result;
            }
            return response;
        }
        private static GetMinimumMaximumConsumptionBody PrepareBodyGetMinimumMaximumConsumption(string numeroSuministro, string fechaInicial, string fechaFinal)
        {
            var body = new GetMinimumMaximumConsumptionBody
            {
                nro_suministro = numeroSuministro,
                fecha_inicial = fechaInicial,
                fecha_final = fechaFinal
            };
            return body;
        }

        /// <summary>
        /// The supply number is the only input, and its header uses 2 where the other "COL" headers
        /// in this class use 9.
        /// </summary>
        public async Task<ServiceResponse> GetMedidorInteligente(string numeroSuministro)
        {
            numeroSuministro = ValidationUtility.SupplyCOLCast(numeroSuministro);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetMedidorInteligenteRequest();
                var header = PrepareHeader("getMedidorInteligente", "COL", 2);
                // The body sets only SupplyNumber, using the value already cast above.
                var body = PrepareBodyGetMedidorInteligente(numeroSuministro);
                request.Body = body;
                request.Header = header;
                var result = await ConsumptionServiceDelegate.Instance.MedidorInteligente(request, "CO");
                return result;
            }
            return response;
        }

        private static GetMedidorInteligenteBody PrepareBodyGetMedidorInteligente(string numeroSuministro)
        {
            var body = new GetMedidorInteligenteBody
            {
                SupplyNumber = numeroSuministro
            };
            return body;
        }

        /// <summary>
        /// Sends the hourly-band query over the given date range through HourlyRangeConsumptions
        /// with the "CO" argument.
        /// </summary>
        public async Task<ServiceResponse> GetTramosHorarios(string numeroSuministro, string fechaInicial, string fechaFinal)
        {
            numeroSuministro = ValidationUtility.SupplyCOLCast(numeroSuministro);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetHourlyRangeConsumptionRequest();
                var header = PrepareHeader("getConsumoTramosHorarios", "COL", 9);
                var body = PrepareBodyGetHourlyRangeConsumptions(numeroSuministro, fechaInicial, fechaFinal);
                request.Body = body;
                request.Header = header;
                var result = await ConsumptionServiceDelegate.Instance.HourlyRangeConsumptions(request, "CO");
                return result;
            }
            return response;
        }

        /// <summary>
        /// Maps the supply number and the two date strings into the body field for field.
        /// </summary>
        private static GetHourlyRangeConsumptionBody PrepareBodyGetHourlyRangeConsumptions(string numeroSuministro, string fechaInicial, string fechaFinal)
        {
            var body = new GetHourlyRangeConsumptionBody
            {
                nro_suministro = numeroSuministro,
                fecha_inicial = fechaInicial,
                fecha_final = fechaFinal
            };
            return body;
        }
    }
}
