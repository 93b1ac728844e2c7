/*
 * Requests billing-online data for an id key through DocumentServiceDelegate, after
 * ValidateCountryParams. When that check returns true the caller gets a failed ServiceResponse;
 * otherwise a "COLSF"/6 header and a body with the key are sent. There is no constructor, so this
 * facade makes no SSL setup call.
 */
using System.Threading.Tasks;
using Bussiness.Properties;
using Data.services.Base;
using Data.models.Request;
using Data.models.Request.Document.Oh.Retrieve;
using Data.services.Delegate;
using Data.services.Result;
using Bussiness.Base;


namespace Bussiness.Facade
{
    public class DocumentBusinessFacade : BusinessBase<DocumentBusinessFacade>
    {
        /// <summary>
        /// The id key goes into the body without trimming or casting, and on success the delegate's
        /// result is returned directly.
        /// </summary>
        public async Task<ServiceResponse> BillingOnline(string idkey)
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
                var request = new BillingOnlineRequestCOL_Faro();
                // This is the only facade here whose header uses "COLSF" and 6.
                var header = PrepareHeader("Billing-Online", "COLSF", 6);
                var body = PrepareBodyBillingOnlineRequest(idkey);
                request.Body = body;
                request.Header = header;
                var result = await DocumentServiceDelegate.Instance.BillingOnline(request);
                return result;
            }
            return response;
        }

        private static BillingOnlineBodyCOL_Faro PrepareBodyBillingOnlineRequest(string Id_Key)
        {
            // The parameter is copied unchanged into the body's idKey.
            var body = new BillingOnlineBodyCOL_Faro
            {
                    idKey = Id_Key
            };
            return body;
        }

    }
}
