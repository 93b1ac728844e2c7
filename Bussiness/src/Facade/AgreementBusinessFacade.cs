/*
 * Sends payment-plan simulation and agreement-document requests through the delegate reached by
 * AgreementServiceDelegate.Instance. The constructor sets that delegate's SSL values first, so
 * they apply to every later request through that instance. Each request method runs
 * ValidateCountryParams, then builds a request from a PrepareHeader header and a body. It awaits
 * the delegate and returns the delegate's ServiceResponse unchanged.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Properties;
using Common.functions.Security;
using Data.models.Request.Agreement.Retrieve;
using Data.models.Request.Debt.Retrieve;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
    /// <summary>
    /// Facade for payment-plan simulations and agreement documents; like the others, it returns
    /// ERROR_MINIMAL_PARAMS without a service call when the country check returns true.
    /// </summary>
    public class AgreementBusinessFacade : BusinessBase<AgreementBusinessFacade>
    {
        public AgreementBusinessFacade()
        {
            // On iOS the delegate receives the keys read by SecurityHelper; on other platforms it
            // receives null.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                AgreementServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                AgreementServiceDelegate.Instance.SetSSLValues(null);
            }
        }
        public async Task<ServiceResponse> GetAgreementSimulation(string supplyNumber, string name, string initialFee)
        {
            var validateParams = ValidateCountryParams();
            // This new response is returned only on the error path; on the success path the
            // delegate's response object replaces it.
            ServiceResponse response = new ServiceResponse();
            if (validateParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                // Header and body must both be set before the delegate call, because the delegate
                // receives the request as a whole.
                var request = new GetAgreementSimulationRequestCOLFaro();

                // The header carries the operation name; the remaining arguments are passed to
                // PrepareHeader as they stand.
                request.Header = PrepareHeader("getAgreementSimulation", "OH", 4);
                // The body builder takes initialFee before name, so the arguments are reordered
                // here to match its signature.
                request.Body = PrepareBodyAgreementSimulationRequest(supplyNumber, initialFee,  name);

                ServiceResponse serviceResponse = await AgreementServiceDelegate.Instance.GetAgreementSimulation(request);
                response = serviceResponse;
            }
            return response;
        }

        public async Task<ServiceResponse> GetAgreementDocument(string numeroSuministro, string numeroConvenio)
        {
            var validateParams = ValidateCountryParams();

            ServiceResponse response = new ServiceResponse();

            if (validateParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new AgreementRetrieveRequest();

                // This uses the two-argument PrepareHeader overload, while the simulation request
                // passes three arguments.
                request.Header = PrepareHeader("getAgreementDocument", 2);
                // TipoDocumento is always "CONVENIO". The supply and agreement numbers are copied
                // without checks, so null or empty values reach the service as they are.
                request.Body = new AgreementDocumentRetrieveBody
                {
                    NumeroSuministro = numeroSuministro,
                    NumeroConvenio = numeroConvenio,
                    TipoDocumento = "CONVENIO",
                };

                ServiceResponse serviceResponse = await AgreementServiceDelegate.Instance.GetAgreementDocument(request);
                response = serviceResponse;
            }

            return response;
        }

        /// <summary>
        /// Fills the simulation body with fixed agreement type, company, channel and Nif codes; a
        /// null initialFee or name throws on ToString.
        /// </summary>
        private  static GetAgreementSimulationBodyCOLFaro PrepareBodyAgreementSimulationRequest(string supplyNumber, string initialFee, string name)
        {
            // NumeroSuministro, CuotaInicial and Name are the only fields taken from the caller.
            // Calling ToString on a string returns the same text, so for example an initialFee of
            // "5000" becomes CuotaInicial "5000".
            var body = new GetAgreementSimulationBodyCOLFaro
            {
                NumeroSuministro = supplyNumber,
                TipoConvenio = "082",
                CuotaInicial = initialFee.ToString(),
                CodigoEmpresa = "CO10",
                CanalAtencion = "APL",
                Nif = "CO10101",
                Name = name.ToString()
            };
            return body;
        }
    }
}
