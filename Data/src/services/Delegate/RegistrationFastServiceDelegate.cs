/*
 * Sends a fast-registration request as JSON to a REST endpoint and maps the reply into a
 * ServiceResponse. The method checks connectivity, finds the environment from the delegate type,
 * gets a bearer token from the base class, prepares the shared HttpClient and posts to the
 * retrieve path. A 401 clears this type's cached token and retries once; other statuses and
 * exceptions go through the base helpers.
 */
using Data.models.Environment;
using Data.models.Request.User.Create;
using Data.models.Response.RegistrationFast;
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
    /// Clase encargada de consumir el ws de registro rápido (Registration Fast) a través de los servicios REST
    /// </summary>
    public class RegistrationFastServiceDelegate : ServiceBase<RegistrationFastServiceDelegate>
    {
        /// <summary>
        /// Private, so code outside the class cannot call new; the class is reached through
        /// Instance.
        /// </summary>
        private RegistrationFastServiceDelegate() { }

        public async Task<ServiceResponse> RegistrationFast(RegistrationFast request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // Two lookups: the delegate type to a service key, then that key to its
                    // environment; a type missing from either table throws KeyNotFoundException,
                    // which the catch turns into an exception response.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(modelEnvironment);
                    // An empty token skips the request and returns the response as first created.
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        StringContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                        HttpResponseMessage response = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        string body = await response.Content.ReadAsStringAsync();

                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            // The result code sits in the JSON under Body.code, not in the HTTP
                            // status; inner codes other than 200 and 409 leave serviceResponse as
                            // first created.
                            string code = JObject.Parse(body)["Body"]["code"].ToString();
                            if (code == "200" || code == "409")
                            {
                                ResponseRegistrationFast result = JsonConvert.DeserializeObject<ResponseRegistrationFast>(body);
                                serviceResponse.Message = response.StatusCode.ToString();
                                serviceResponse.ResponseBody = result;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                // A 409 still returns StatusCode OK and the parsed body but with
                                // Success false, so callers tell it from a 200 by Success alone;
                                // Message is "OK", the name of HttpStatusCode.OK.
                                serviceResponse.Success = code == "200";
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clears this type's token so CallToken fetches a new one; the
                            // call is retried once, a second 401 is returned as an HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await RegistrationFast(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, response);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }
    }
}
