/*
 * Looks up an application by bundle identifier in a given country through the public iTunes lookup
 * service, and returns the first match in a ServiceResponse. It uses HttpClientWithoutSSLPinning
 * instead of the token-authenticated client of the agreement delegate, and needs no token.
 */
using Data.models.Response.AppStore;
using Data.services.Base;
using Data.services.Result;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Data.services.Delegate
{
    public class AppStoreServiceDelegate : ServiceBase<AppStoreServiceDelegate>
    {
        public async Task<ServiceResponse> GetDetailsAboutApplication(string country, string bundle)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var urlService = $"https://itunes.apple.com/{country}/lookup?bundleId={bundle}";
                    // GetStringAsync throws on a status that is not a success, and the catch below
                    // reports it.
                    var responseContent = await HttpClientWithoutSSLPinning.GetStringAsync(urlService).ConfigureAwait(false);
                    
                    LookupBundleResponse jResponse = JsonConvert.DeserializeObject<LookupBundleResponse>(responseContent);

                    // Only an exact single match counts. Zero or several results leave the
                    // response as first constructed, with Success unset.
                    if (jResponse.resultCount == 1)
                    {
                        serviceResponse.Message = HttpStatusCode.OK.ToString();
                        serviceResponse.ResponseBody = jResponse.results.FirstOrDefault();
                        serviceResponse.StatusCode = 200;
                        serviceResponse.Success = true;
                    }
                }
                else
                {
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                PrepareReponseException(ref serviceResponse, ex);
            }

            return serviceResponse;
        }
    }
}
