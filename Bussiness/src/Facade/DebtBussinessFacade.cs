/*
 * Queries debts by service through DebtServiceDelegate. It takes a caller-built body, rewrites its
 * supply number with SupplyCOLCast and applies the ValidateCountryParams gate. If the check
 * passes, it sends the body under an "OH"/4 header. Constructing the facade sets the shared
 * delegate's SSL values per platform.
 */
using System.Threading.Tasks;
using Bussiness.Properties;
using Common.functions;
using Common.functions.Security;
using Data.models.Request.Debt.Retrieve;
using Data.models.Request.Debt.Create;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Bussiness.Base;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
    public class DebtBussinessFacade : BusinessBase<DebtBussinessFacade>
    {
        public DebtBussinessFacade()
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
        /// Returns the delegate's response on success, or a failed response carrying
        /// ERROR_MINIMAL_PARAMS.
        /// </summary>
        public async Task<ServiceResponse> GetDebtsByServices(GetDebtsByServicesFaro body) 
        {
            // The cast is written back into the supplied body's NumeroSuministro before
            // validation, so the body is changed even when the request is never sent.
            body.NumeroSuministro = ValidationUtility.SupplyCOLCast(body.NumeroSuministro);
            var validate = ValidateCountryParams();
            var response = new ServiceResponse();
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
            }
            else
            {
                var request = new GetDebtsByServiceRequestFaro();
                var header = PrepareHeader("getDebtsByServices", "OH", 4);
                // The body is attached as received apart from the cast supply number, so all other
                // fields come from the caller.
                request.Body = body;
                request.Header = header;
                var result = await DebtServiceDelegate.Instance.GetDebtsByServicesRequest(request);
                return result;
            }
            return response;
        }
    }
}
