/*
 * Reads and updates consents through the unique-ID service: all consents for a group, channel and
 * language; the consents of one account; and a PATCH that changes an account's consent state. The
 * three methods follow the account delegate's flow: network check, environment lookup from
 * Instance's type, a token from CallTokenUID, client setup, the request, and then status mapping
 * into a ServiceResponse. Only an HTTP 200 with body code "200" marks success. A 401 clears the
 * shared "registration" token and retries once, and every other status goes to PrepareHttpError.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Data.models.Request.User.Create;
using Data.models.Response.User.Create;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;

namespace Data.services.Delegate
{
    /// <summary>
    /// Keeps no state of its own. The token it clears on a 401 is the same static
    /// ServiceDataManager entry that the account delegate clears, so a reset here affects those
    /// calls too.
    /// </summary>
    public sealed class RegisterConsentServiceDelegate : ServiceBase<RegisterConsentServiceDelegate>
    {
        private RegisterConsentServiceDelegate() : base() { }


        //Traer todos los consentimientos
        public async Task<ServiceResponse> RetrieveConsents(RetrieveConsentsRequest request)
        {
            // Returned unchanged when the token is empty, or when an HTTP 200 carries a body code
            // other than "200".
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                var isConnected = GetNetworkStatus();
                if (isConnected)
                {
                    // The environment key comes from Instance's runtime type, so this lookup can
                    // resolve to a different model than the account delegate's.
                    var modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        // Sets up the shared HttpClient with the token; it must come before
                        // GetAsync.
                        PrepareClientUniqueId(token, modelEnvironment);

                        var ApiUrlRequest = getURLServicesUID(modelEnvironment, models.Environment.ObjetctModelEnvironmentUID.RETRIEVE_PATH);

                        // Group, channel and language go into the query string without encoding,
                        // so they must already be safe to place there; a value containing & or =
                        // would split into extra parameters.
                        var requestNewRequest = await HttpClient.GetAsync($"{ApiUrlRequest}?group={request.Group}&channel={request.Channel}&language={request.Language}");

                        var contentRetrieve = await requestNewRequest.Content.ReadAsStringAsync();

                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(contentRetrieve);
                            // A body without a code property makes ToString throw on null; the
                            // catch returns an exception response instead.
                            var code = (jObject["code"]).ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseDTT = JsonConvert.DeserializeObject<ResponseDTT>(contentRetrieve);
                                serviceResponse.ResponseBody = responseDTT.data;
                                serviceResponse.Message = responseDTT.message;
                                serviceResponse.StatusCode = responseDTT.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the shared token forces a new one on the recursive retry.
                            // The retry runs once.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retry sends the same query again after the token entry is
                            // emptied; its response replaces this one.
                            serviceResponse = await RetrieveConsents(request);
                        }
                        else
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
                    }
                }
                else
                {
                    // No request is made while offline.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }


        //Traer todos los consentimientos del cliente
        public async Task<ServiceResponse> RetrieveUserConsents(RetrieveConsentsRequest request, string evvanixId)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                var isConnected = GetNetworkStatus();
                if (isConnected)
                {
                    var modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);

                        // The path for one account's consents differs from the one for the full
                        // list; the id is added to it below.
                        var ApiUrlRequest = getURLServicesUID(modelEnvironment, models.Environment.ObjetctModelEnvironmentUID.RETRIEVE_ENELID_PATH);

                        // The id goes straight after the path, before the query string. For
                        // example, with id abc the address is the path, then abc, then ?group=…
                        // with the three request values.
                        var requestNewRequest = await HttpClient.GetAsync($"{ApiUrlRequest + evvanixId}?group={request.Group}&channel={request.Channel}&language={request.Language}");

                        var contentRetrieve = await requestNewRequest.Content.ReadAsStringAsync();

                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(contentRetrieve);
                            var code = (jObject["code"]).ToString();
                            // As in the other methods, a 200 with a body code other than "200"
                            // returns the constructed defaults.
                            if (code == "200")
                            {
                                ResponseDTT responseDTT = JsonConvert.DeserializeObject<ResponseDTT>(contentRetrieve);
                                serviceResponse.ResponseBody = responseDTT.data;
                                serviceResponse.Message = responseDTT.message;
                                serviceResponse.StatusCode = responseDTT.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The retry repeats with the same request and id after the token is
                            // cleared. It runs once.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Same request and id on the single retry; a second 401 falls through
                            // to PrepareHttpError.
                            serviceResponse = await RetrieveUserConsents(request, evvanixId);
                        }
                        else
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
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


        //Actualizar el estado de los consentimientos de los clientes
        public async Task<ServiceResponse> UpdateUserConsents(UpdateUserConsents request, string evvanixId)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                var isConnected = GetNetworkStatus();
                if (isConnected)
                {
                    var modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);

                        // The whole UpdateUserConsents object becomes the PATCH body.
                        string json = JsonConvert.SerializeObject(request);
                        StringContent objectJson = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                        // Uses the same UPDATE_PATH name as AddPersonalId in the account delegate.
                        // The resolved address may differ, because modelEnvironment depends on
                        // this instance's type.
                        var ApiRequest = getURLServicesUID(modelEnvironment, models.Environment.ObjetctModelEnvironmentUID.UPDATE_PATH);
                        // evvanixId is appended unescaped.
                        var requestNewRequest = await HttpClient.PatchAsync($"{ApiRequest + evvanixId}", objectJson);

                        // Read before the status check so that the 200 branch can parse it.
                        var contentUpdatePassword = await requestNewRequest.Content.ReadAsStringAsync();

                        // There is no separate 400, 403 or 409 branch here, unlike AddPersonalId;
                        // those statuses go to PrepareHttpError.
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(contentUpdatePassword);
                            var code = (jObject["code"]).ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseDTT = JsonConvert.DeserializeObject<ResponseDTT>(contentUpdatePassword);
                                serviceResponse.ResponseBody = responseDTT.data;
                                serviceResponse.Message = responseDTT.message;
                                serviceResponse.StatusCode = responseDTT.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Token reset followed by a single recursive retry.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The recursive call sends the same body again after the token reset,
                            // and its result is the one returned.
                            serviceResponse = await UpdateUserConsents(request, evvanixId);
                        }
                        else
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup, the token call, the PATCH or the JSON parsing ends
                // here.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }

    }

}
