/*
 * Sends account registration calls to the unique-ID service: create an account, patch a personal
 * ID onto it, and delete it. Each public method takes the same path. It checks the network, looks
 * up the environment model from this instance's type, gets a token with CallTokenUID, prepares the
 * shared HttpClient with PrepareClientUniqueId, sends JSON, and maps the HTTP status and body into
 * a ServiceResponse. A 401 clears the shared "registration" token and retries once through a
 * recursive call, guarded by retryingAfterUnauthorized. Exceptions raised inside that path are
 * caught and turned into a response, so callers always get a ServiceResponse back.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Data.models.Request.User.Create;
using Data.models.Response.User.Create;
using Data.models.Request.User.Update;

namespace Data.services.Delegate
{

    /// <summary>
    /// Declares no fields of its own. HttpClient, Instance, the retry flag and the Prepare helpers
    /// all come from the base class, so every call here shares that state.
    /// </summary>
    public sealed class RegisterAccountServiceDelegate : ServiceBase<RegisterAccountServiceDelegate>
    {
        private RegisterAccountServiceDelegate() : base() { }

        public async Task<ServiceResponse> CreateNewAccountUniqueId(NewAccountBodyUniqueId request)
        {
            // This is the value returned when no branch replaces it. That happens with an empty
            // token, or with an HTTP 200 whose body code is not "200", so callers then see the
            // defaults of a new ServiceResponse.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                // When offline, no token is requested and no request is sent; the else branch
                // fills in the no-internet response.
                var isConnected = GetNetworkStatus();
                if (isConnected)
                {
                    var instance_type = Instance.GetType();
                    // This is a two-step lookup: the runtime type of Instance picks a key in
                    // TYPE_SERVICE_UID, and that key picks the environment model in
                    // SERVICE_URL_UID. The same model supplies the token call and the URL. A
                    // failed lookup throws inside the try and ends in PrepareReponseException.
                    var modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        // Must run after the token is known and before PostAsync, because the POST
                        // goes through the shared HttpClient that this call sets up.
                        PrepareClientUniqueId(token, modelEnvironment);

                        string json = JsonConvert.SerializeObject(request);
                        StringContent objectJson = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                        var responseClient = await HttpClient.PostAsync($"{getURLServicesUID(modelEnvironment, models.Environment.ObjetctModelEnvironmentUID.CREATE_PATH)}", objectJson);
                        // The body is read before the status is checked, because the branches
                        // below that build their own response, all but the fallback, parse it.
                        var content = await responseClient.Content.ReadAsStringAsync();
                        if (responseClient.StatusCode == HttpStatusCode.OK)
                        {
                            Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(content);
                            // The body code is compared as text, so both a JSON number 200 and a
                            // string "200" match. If the body has no code property, the indexer
                            // yields null and ToString throws, which the catch turns into an
                            // exception response.
                            var code = (jObject["code"]).ToString();
                            if (code == "200")
                            {
                                // The whole body is parsed a second time as ResponseDTT. Its data,
                                // message and code are copied across, so StatusCode follows the
                                // body rather than the HTTP status.
                                ResponseDTT responseDTT = JsonConvert.DeserializeObject<ResponseDTT>(content);
                                serviceResponse.ResponseBody = responseDTT.data;
                                serviceResponse.Message = responseDTT.message;
                                serviceResponse.StatusCode = responseDTT.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.Conflict)
                        {
                            // For a 409, the error list becomes the response body, and the status
                            // code comes from the error body's code.
                            ResponseDTTError responseDTTError = JsonConvert.DeserializeObject<ResponseDTTError>(content);
                            serviceResponse.ResponseBody = responseDTTError.errors;
                            serviceResponse.Message = responseDTTError.message;
                            serviceResponse.StatusCode = responseDTTError.code;
                            serviceResponse.Success = false;
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.BadRequest)
                        {
                            // Same mapping as the 409 branch: errors, message and the body's own
                            // code, with Success false.
                            ResponseDTTError responseDTTError = JsonConvert.DeserializeObject<ResponseDTTError>(content);
                            serviceResponse.ResponseBody = responseDTTError.errors;
                            serviceResponse.Message = responseDTTError.message;
                            serviceResponse.StatusCode = responseDTTError.code;
                            serviceResponse.Success = false;
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the cached "registration" token makes CallTokenUID fetch a
                            // new one on the retry. Only one retry runs; a second 401 is returned
                            // as an HTTP error.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The recursive call builds and returns its own response, which
                            // replaces the local one. Exceptions inside it are handled by its own
                            // catch, so nothing escapes here.
                            serviceResponse = await CreateNewAccountUniqueId(request);
                        }
                        else
                            serviceResponse = PrepareHttpError(serviceResponse, responseClient);
                    }
                }
                else
                {
                    // Only reached when GetNetworkStatus reports no connection; the token and the
                    // environment are not touched.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // One handler covers network failures, JSON parse errors, the missing code
                // property and failed environment lookups alike.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Patches the account identified by evvanixId with a personal ID. The id is appended
        /// straight onto UPDATE_PATH, so that path must end where the id begins.
        /// </summary>
        public async Task<ServiceResponse> AddPersonalId(AddPersonalIdRequest request, string evvanixId)
        {
             ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                var isConnected = GetNetworkStatus();
                if (isConnected)
                {
                    var instance_type = Instance.GetType();
                    var modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);
                        // The request is serialized before the URL is built. Serializing does not
                        // depend on the id, so a bad id still fails only at the PATCH.
                        string json = JsonConvert.SerializeObject(request);
                        StringContent objectJson = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                        var updateURL = getURLServicesUID(modelEnvironment, models.Environment.ObjetctModelEnvironmentUID.UPDATE_PATH);
                        // The id is concatenated as-is, with no escaping, so characters such as /
                        // or ? in it change the path or start a query.
                        var responseClient = await HttpClient.PatchAsync($"{updateURL + evvanixId}", objectJson);
                        var content = await responseClient.Content.ReadAsStringAsync();
                        // Success requires both HTTP 200 and a body code of "200"; any other body
                        // code leaves the constructed defaults in place.
                        if (responseClient.StatusCode == HttpStatusCode.OK)
                        {
                            Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(content);
                            var code = (jObject["code"]).ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseDTT = JsonConvert.DeserializeObject<ResponseDTT>(content);
                                serviceResponse.ResponseBody = responseDTT.data;
                                serviceResponse.Message = responseDTT.message;
                                serviceResponse.StatusCode = responseDTT.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.BadRequest ||
                            responseClient.StatusCode == HttpStatusCode.Forbidden ||
                            responseClient.StatusCode == HttpStatusCode.Conflict)
                        {
                            ResponseDTTError responseDTTError = JsonConvert.DeserializeObject<ResponseDTTError>(content);
                            serviceResponse.ResponseBody = responseDTTError.errors;
                            // Maps the error body's code, not the HTTP status, to one of two
                            // values: 403 or 409 become 403, anything else becomes 400. For
                            // example, an HTTP 409 with body code 409 returns 403, and an HTTP 403
                            // with body code 400 returns 400.
                            serviceResponse.StatusCode = (responseDTTError.code == 403 || responseDTTError.code == 409) ? 403 : 400;
                            serviceResponse.Message = responseDTTError.message;
                            serviceResponse.Success = false;
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Same token reset and single retry as in account creation.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Retries with the same request and id once the token entry is empty;
                            // the result of that call is returned as is.
                            serviceResponse = await AddPersonalId(request, evvanixId);
                        }
                        else
                            serviceResponse = PrepareHttpError(serviceResponse, responseClient);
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

        /// <summary>
        /// Deletes the account identified by evvanixId. HttpClient has no DeleteAsync overload
        /// that takes a body, so the request message is built by hand to send JSON with DELETE.
        /// </summary>
        public async Task<ServiceResponse> DeleteAccount(DeleteAccountRequest request, string evvanixId)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                var isConnected = GetNetworkStatus();
                if (isConnected)
                {
                    var instance_type = Instance.GetType();
                    var modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);
                        // The URL is built before serialization, but both are finished before the
                        // message is assembled, so one HttpRequestMessage carries the method,
                        // address and body together.
                        var deleteURL = getURLServicesUID(modelEnvironment, models.Environment.ObjetctModelEnvironmentUID.DELETE_PATH);
                        string json = JsonConvert.SerializeObject(request);
                        var requestMessage = new HttpRequestMessage
                        {
                            Method = HttpMethod.Delete,
                            RequestUri = new Uri($"{deleteURL + evvanixId}"),
                            Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json")
                        };
                        // SendAsync sends the method, URI and JSON body exactly as set on the
                        // message.
                        var responseClient = await HttpClient.SendAsync(requestMessage);
                        var content = await responseClient.Content.ReadAsStringAsync();
                        if (responseClient.StatusCode == HttpStatusCode.OK)
                        {
                            // As in the other methods, a missing code property throws here and is
                            // handled by the catch.
                            Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(content);
                            var code = (jObject["code"]).ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseDTT = JsonConvert.DeserializeObject<ResponseDTT>(content);
                                serviceResponse.ResponseBody = responseDTT.data;
                                serviceResponse.Message = responseDTT.message;
                                serviceResponse.StatusCode = responseDTT.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.BadRequest)
                        {
                            ResponseDTTError responseDTTError = JsonConvert.DeserializeObject<ResponseDTTError>(content);
                            serviceResponse.ResponseBody = responseDTTError.errors;
                            serviceResponse.Message = responseDTTError.message;
                            // Unlike account creation, the status is fixed at 400 whatever code
                            // the error body carries.
                            serviceResponse.StatusCode = 400;
                            serviceResponse.Success = false;
                        }
                        else if (responseClient.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Same token reset and single retry as the other methods.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retry repeats the whole DELETE, including a new
                            // HttpRequestMessage built from the same request and id.
                            serviceResponse = await DeleteAccount(request, evvanixId);
                        }
                        else
                            serviceResponse = PrepareHttpError(serviceResponse, responseClient);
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
