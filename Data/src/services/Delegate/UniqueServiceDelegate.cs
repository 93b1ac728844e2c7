/*
 * Fetches a unique-service record from the retrieve endpoint and wraps it in a ServiceResponse.
 * GetUniqueService resolves the environment from the delegate's runtime type via TYPE_SERVICE and
 * SERVICE_URL, gets a token with CallToken, posts the request as application/json, and on 200
 * deserializes the reply into UniqueServiceResponse. A 401 clears the type's cached token and
 * retries once through the shared retryingAfterUnauthorized flag. Other failures are written into
 * the response in place by ref helpers.
 */
using Data.models.Environment;
using Data.models.Request.Supply.Retrieve;
using Data.models.Response;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Factory;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using static Data.services.Properties.ServicesConstants;

namespace Data.services.Delegate
{
    public sealed class UniqueServiceDelegate : ServiceBase<UniqueServiceDelegate>
    {
        private UniqueServiceDelegate() { }

        public async Task<ServiceResponse> GetUniqueService(UniqueServiceRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = SERVICE_URL[TYPE_SERVICE[Instance.GetType()]];
                    var token = await CallToken(modelEnvironment);
                    // A null or empty token returns the freshly created response untouched, so the
                    // caller gets its default values instead of an error response.
                    if (string.IsNullOrEmpty(token))
                    {
                        return serviceResponse;
                    }
                    PrepareClient(token);

                    String json = JsonConvert.SerializeObject(request);
                    StringContent stringContent = new StringContent(json, Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContent);
                    var content = await response.Content.ReadAsStringAsync();

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject body = JObject.Parse(content);
                        UniqueServiceResponse uniqueStack = JsonConvert.DeserializeObject<UniqueServiceResponse>(content);

                        // The reply must carry a Body: without it, reading Mensagge throws and the
                        // catch turns the call into an exception response.
                        serviceResponse.ResponseBody = uniqueStack.Body;
                        serviceResponse.Message = uniqueStack.Body.Mensagge;
                        serviceResponse.StatusCode = (int)response.StatusCode;
                        serviceResponse.Success = true;
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // Clearing the cached token makes the recursive call below fetch a new
                        // one. Only one retry is made; a second 401 is reported as an HTTP error.
                        ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                        retryingAfterUnauthorized.Value = true;
                        serviceResponse = await GetUniqueService(request);
                    }
                    else
                    {
                        // Any other status, including a second 401, is written into
                        // serviceResponse in place through ref instead of being returned.
                        PrepareHttpError(ref serviceResponse, response);
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
