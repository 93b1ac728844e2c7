/*
 * Fetches and submits instalment options for a supply's debt through DebtServiceDelegate. Both
 * methods call ValidateCountryParams first and return a failed ServiceResponse when it returns
 * true. Otherwise they send a request whose header uses "OH" and 4. The fetch builds its own body
 * around the cast supply number with fixed company, channel and campaign codes. The submit sends
 * the caller's body unchanged.
 */
using System.Threading.Tasks;
using Bussiness.Properties;
using Data.models.Request;
using Data.models.Request.Debt.Create;
using Data.models.Request.Debt.Retrieve;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Bussiness.Base;
using Xamarin.Essentials;
using Common.functions.Security;
using Common.functions;

namespace Bussiness.Facade
{
    public class DebtBusinessFacade : BusinessBase<DebtBusinessFacade>
    {
        /// <summary>
        /// Sets the shared DebtServiceDelegate's SSL values from SecurityHelper keys on iOS, and to
        /// null on other platforms.
        /// </summary>
        public DebtBusinessFacade()
        {
            if(DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                DebtServiceDelegate.Instance.SetSSLValues(domainList);
            } else
            {
                DebtServiceDelegate.Instance.SetSSLValues(null);
            }
        }

        /// <summary>
        /// The supply number is cast before the check, and only that value comes from the caller;
        /// every other body field is fixed.
        /// </summary>
        public async Task<ServiceResponse> GetDebtsParcelOptions(string NumeroSuministro)
        {
            NumeroSuministro = ValidationUtility.SupplyCOLCast(NumeroSuministro);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetDebtsParcelOptionsRequestCOLFaro();
                var header = PrepareHeader("getDebtsParcelOptions", "OH", 4);
                var body = PrepareBodyGetDebtParcelOptionsRequest(NumeroSuministro);
                request.Body = body;
                request.Header = header;
                var result = await DebtServiceDelegate.Instance.GetDebtsParcelOptions(request);
                return result;
            }
            return response;
        }

        /// <summary>
        /// No supply number cast is applied here, so the caller's body must already hold the value
        /// in the form the service expects.
        /// </summary>
        public async Task<ServiceResponse> SetDebtsParcelOptions(SetDebtsParcelOptionsBodyCOL_Faro body)
        {
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                // The header is built inline with "setDebtsParcelOption" and placed on the request
                // together with the caller's body.
                var request = new SetDebtsParcelOptionsRequestCOL_Faro
                {
                    Header = PrepareHeader("setDebtsParcelOption", "OH", 4),
                    Body = body
                };
                var result = await DebtServiceDelegate.Instance.SetDebtsParcelOptions(request);
                return result;
            }
            return response;
        }

        /// <summary>
        /// The company code "CO10", channel "APL" and campaign "082" are hard-coded, so every
        /// option query from this facade carries the same three codes.
        /// </summary>
        private static GetDebtsParcelOptionsBodyCOLFaro PrepareBodyGetDebtParcelOptionsRequest(string NumeroSuministro)
        {
            var body = new GetDebtsParcelOptionsBodyCOLFaro
            {
                NumeroSuministro = NumeroSuministro,
                CodigoEmpresa = "CO10",
                CodigoCanal = "APL",
                CodigoCampana = "082"
            };
            return body;
        }
    }
}
