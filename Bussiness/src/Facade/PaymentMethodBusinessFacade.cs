/*
 * Queries debts and payment methods through the shared PaymentMethodServiceDelegate after
 * configuring its SSL values in the constructor. GetDebts normalises the supply number, rejects
 * the call when ValidateCountryParams reports true, then fills a GetDebtsRequest with caller
 * values, constants and an environment-dependent collector credential from ReturnCodRecaudador.
 * PaymentMethod forwards a request built by the caller after the same validation.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Common.functions;
using Common.functions.Security;
using Data.models.Request.Payment_method.Retrieve;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
    public class PaymentMethodBusinessFacade : BusinessBase<PaymentMethodBusinessFacade>
    {
        /// <summary>
        /// Like the payment facade, each construction resets the shared delegate's SSL values: keys
        /// on iOS, null elsewhere.
        /// </summary>
        public PaymentMethodBusinessFacade()
        {

            // Set SSL Values
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                PaymentMethodServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                PaymentMethodServiceDelegate.Instance.SetSSLValues(null);
            }
        }
        /// <summary>
        /// When the caller omits them, idEmpresa defaults to "3" and codRecaudador defaults to
        /// "206".
        /// </summary>
        public async Task<ServiceResponse> GetDebts(string suministro, string idEmpresa = "3", string codRecaudador = "206")
        {
            suministro = ValidationUtility.SupplyCOLCast(suministro);
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            var request = new GetDebtsRequest();
            request.valor_busqueda = suministro;
            request.id_empresa = idEmpresa;
            request.cod_recaudador = codRecaudador;
            // The credential depends on whether the delegate's configured environment is flagged
            // PRD; the cashier code is always sent empty.
            request.cred_recaudador = ReturnCodRecaudador();
            request.tipo_busqueda = Bussiness.Properties.BusinessConstants.SEARCH_TYPE;
            request.cod_caja_recaudador = string.Empty;
            request.cod_oficina = Bussiness.Properties.BusinessConstants.DEBTS_OFFICE_CODE;
            return await PaymentMethodServiceDelegate.Instance.GetDebts(request);
        }

        /// <summary>
        /// Chooses between two fixed credentials by the PRD flag of the delegate's environment.
        /// </summary>
        public string ReturnCodRecaudador()
        {
            string cod_respuesta_recaudador = string.Empty;
            // Maps the delegate's runtime type to a service key and uses that key to find the
            // environment entry.
            var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[PaymentMethodServiceDelegate.Instance.GetType()]];
            if (enviroment.PRD)
                cod_respuesta_recaudador = "<PRD_COLLECTOR_CREDENTIAL>";
            else
                cod_respuesta_recaudador = "<QA_COLLECTOR_CREDENTIAL>";

            return cod_respuesta_recaudador;
        }
        /// <summary>
        /// Returns a value from min up to but not including max; for example RandomNumber(1, 10)
        /// can return 1 through 9. If min is greater than max, Random.Next throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int RandomNumber(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max);
        }

        public async Task<ServiceResponse> PaymentMethod(GetPaymentMethodsResquest getPaymentMethodRequest)
        {

            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = Bussiness.Properties.BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }

            // The request goes through unchanged, with null as the delegate's second argument.
            var getPayments = await PaymentMethodServiceDelegate.Instance.GetPaymentMethods(getPaymentMethodRequest, null);

            return getPayments;
        }

        static GetPaymentMethodsResquest PrepareRequestGetPaymentMethod(GetPaymentMethodsResquest getPaymentMethodsResquest)
        {
            var json = "";

            var request = JsonConvert.DeserializeObject<GetPaymentMethodsResquest>(json);
            return request;


        }
    }
}
