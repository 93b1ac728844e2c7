/*
 * Sends emergency-related requests to a backend as JSON POSTs and turns each outcome into a
 * ServiceResponse. Both methods follow the same path: check the network, look up the environment
 * for this class's type, build the URL, post, then read Body.CodigoResultado to choose between a
 * typed body and an error response. GetDeadlineLackLight authenticates with a token from CallToken
 * and the inherited HttpClient. GetEmergencies builds its own HttpClient with fixed basic
 * credentials. Both depend on the retryingAfterUnauthorized flag to allow only one retry after a
 * 401.
 */
using Data.models.Environment;
using Data.models.Request.Emergency.Retrieve;
using Data.models.Response.Emergency.Retrieve;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Data.services.Delegate
{
    /// <summary>
    /// Derives from ServiceBase parameterized with itself, which supplies the network check, token
    /// and client helpers and the error-response builders called below.
    /// </summary>
    public sealed class EmergencyServiceDelegate : ServiceBase<EmergencyServiceDelegate>
    {
        /// <summary>
        /// The constructor is private, so no outside code can create instances; the methods reach
        /// the object through Instance.
        /// </summary>
        private EmergencyServiceDelegate() {}


        /// <summary>
        /// Returns a ServiceResponse in every case. Failures inside the try, including helper and
        /// parsing errors, end up in the response rather than being thrown.
        /// </summary>
        public async Task<ServiceResponse> GetDeadlineLackLight(DeadlineLackLightRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // Two dictionary lookups: the class type maps to a service key, and that key
                    // maps to an environment. A missing entry throws, and the catch turns that
                    // into an exception response.
                    ModelEnvironment currentEnv = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string url = ServicesConstants.BackendUrl ?? (currentEnv.PRD ? "https://api-prod.example" : "https://api-qual.example");
                    url += "/emergencies/PowerOn/retrieve";

                    string sfdcToken = await CallToken(currentEnv);

                    // With a null or empty token none of the inner branches run, so the freshly
                    // constructed response is returned unchanged.
                    if (!string.IsNullOrEmpty(sfdcToken))
                    {
                        PrepareClient(sfdcToken);

                        String json = JsonConvert.SerializeObject(request);
                        StringContent content = new StringContent(json, Encoding.UTF8, "application/json");

                        HttpResponseMessage result = await HttpClient.PostAsync(url, content);

                        // The body is read whatever the status code, but only the OK branch parses
                        // it.
                        string contentResult = await result.Content.ReadAsStringAsync();

                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                            JObject json_result = JObject.Parse(contentResult);
                            // This assumes Body and CodigoResultado are present. If Body is
                            // missing, indexing into it throws and the catch handles it.
                            string resultCode = ((JValue)json_result["Body"]["CodigoResultado"]).ToString();

                            // Only "02" counts as success here, while GetEmergencies expects "0".
                            // The same text is parsed twice: once as a JObject for the code and
                            // again into the typed response.
                            if (resultCode == "02")
                            {
                                DeadlineLackLightResponse body = 
                                    JsonConvert.DeserializeObject<DeadlineLackLightResponse>(contentResult);


                                // Message holds the status name, for example "OK".
                                serviceResponse.Message = result.StatusCode.ToString();
                                serviceResponse.ResponseBody = body;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;

                            }
                            else
                            {
                                // Any other result code is passed to PrepareErrorResponse along
                                // with the parsed JSON.
                                serviceResponse = PrepareErrorResponse(serviceResponse, json_result);
                            }
                        }
                        else if (result.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the cached token for this service makes the retry below
                            // fetch a fresh one. The retry is made once; a further 401 is
                            // reported as an HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call's result replaces this response entirely.
                            serviceResponse = await GetDeadlineLackLight(request);

                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, result);
                        }
                    }
                }
                else
                {
                    // With no network, no request is made.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception e)
            {
                serviceResponse = PrepareReponseException(serviceResponse, e);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Has the same result handling as GetDeadlineLackLight but uses a different host pair,
        /// authentication and success code.
        /// </summary>
        public async Task<ServiceResponse> GetEmergencies(EmergenciesRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    String json = JsonConvert.SerializeObject(request);
                    StringContent content = new StringContent(json, Encoding.UTF8, "application/json");

                    ModelEnvironment currentEnv = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    // A new client is created per call instead of the shared one. Its BaseAddress
                    // lets the relative path below resolve.
                    var client = new HttpClient();

                    string url = ServicesConstants.BackendUrl ?? (currentEnv.PRD ? "https://gateway-pro.example" : "https://gateway-dev.example");
                    client.BaseAddress = (new System.Uri(url));

                    // Credentials follow the PRD flag even when BackendUrl overrides the host.
                    if (currentEnv.PRD)
                    {
                        PrepareEmergencies("<PRD_BASIC_AUTH_CREDENTIALS>", client);
                    }
                    else
                    {
                        PrepareEmergencies("<DEV_BASIC_AUTH_CREDENTIALS>", client);
                    }
                    // The leading slash resolves the path against the root of BaseAddress.
                    HttpResponseMessage result = await client.PostAsync("/api/SFDC/Emergencias/Get", content);

                    string contentResult = await result.Content.ReadAsStringAsync();

                    if (result.StatusCode == HttpStatusCode.OK)
                    {
                        JObject json_result = JObject.Parse(contentResult);
                        string resultCode = ((JValue)json_result["Body"]["CodigoResultado"]).ToString();

                        // "0" is the success code for this endpoint.
                        if (resultCode == "0")
                        {
                            EmergenciesResponse body = JsonConvert.DeserializeObject<EmergenciesResponse>(contentResult);
                            
                            serviceResponse.Message = result.StatusCode.ToString();
                            serviceResponse.ResponseBody = body;
                            serviceResponse.StatusCode = ResponseStatusCode.OK;
                            serviceResponse.Success = true;
                        }
                        else
                        {
                            serviceResponse = PrepareErrorResponse(serviceResponse, json_result);
                        }
                    }
                    else if (result.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // Clearing the cached token has no bearing on this call, which
                        // authenticates with fixed basic credentials. A 401 is therefore
                        // retried once with the same credentials.
                        ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                        retryingAfterUnauthorized.Value = true;
                        serviceResponse = await GetEmergencies(request);

                    }
                    else
                    {
                        // Handles every other status, including a 401 arriving while the retry
                        // flag is already set.
                        serviceResponse = PrepareHttpError(serviceResponse, result);
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception e)
            {
                serviceResponse = PrepareReponseException(serviceResponse, e);
            }
            return serviceResponse;
        }


    }
}
