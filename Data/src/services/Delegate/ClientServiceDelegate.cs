/*
 * Sends client-related lookup requests to a remote service and wraps each reply in a
 * ServiceResponse. Every public method takes the same path. It checks the network, looks up the
 * base URL for this service type, gets a token through CallToken and passes it to PrepareClient.
 * It then posts the request as UTF-8 JSON to the RETRIEVE_PATH endpoint and reads the body as a
 * string. An HTTP 200 is judged by Body.CodigoResultado, and only "0" produces a typed body. Every
 * other outcome goes to a Prepare helper, and four of the five methods retry once after a 401
 * using the shared retryingAfterUnauthorized flag and the tokensServices cache.
 */
using Data.models.Environment;
using Data.models.Operation.Client;
using Data.models.Request.Client;
using Data.models.Response.Client;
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

namespace Data.services.Delegate {
    /// <summary>
    /// Inherits Instance, HttpClient, CallToken, PrepareClient, GetNetworkStatus and the Prepare
    /// helpers from ServiceBase, closed over this class itself; the methods below hold no state of
    /// their own.
    /// </summary>
    public sealed class ClientServiceDelegate : ServiceBase<ClientServiceDelegate> {

        /// <summary>
        /// Outside this class no instance can be made with new; the methods reach the service type
        /// through the inherited Instance.
        /// </summary>
        private ClientServiceDelegate() { }

        /// <summary>
        /// Result is a ServiceResponse with Success true and an AddressesByComunaResponse body only
        /// when the post returns 200 and the result code is "0"; every failure path returns a
        /// response instead of throwing.
        /// </summary>
        public async Task<ServiceResponse> GetAddressByComuna(AddressesByComunaRequest request) {
            var serviceResponse = new ServiceResponse();

            try {
                if (GetNetworkStatus()) {
                    // Two chained dictionary lookups keyed by the runtime type of Instance; a type
                    // missing from either table throws KeyNotFoundException, which the catch below
                    // turns into an exception response.
                    var urlEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    var token = await CallToken(urlEnvironment);

                    // An empty or null token skips the whole call, so the method returns the
                    // freshly built ServiceResponse untouched, with no message, body or status set
                    // here.
                    if (!string.IsNullOrEmpty(token)) {
                        PrepareClient(token);

                        var jObject = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jObject, Encoding.UTF8, "application/json");

                        // The body is read as a string before the status is checked; the success
                        // path parses it, while the error paths get only the HttpResponseMessage.
                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServices(urlEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var httpContent = await requestClientRetrieve.Content.ReadAsStringAsync();

                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK) {
                            var objectRetrieveResponse = JObject.Parse(httpContent);
                            // If the reply has no Body object, indexing the null token throws
                            // NullReferenceException, which ends in PrepareReponseException rather
                            // than PrepareErrorResponse.
                            var code = objectRetrieveResponse["Body"]["CodigoResultado"].ToString();

                            // Equals is an ordinal string comparison. A JSON number 0 or string
                            // "0" both print as "0" and succeed, but "00" or " 0" fall through to
                            // the error branch.
                            if (code.Equals("0")) {
                                // The whole reply text is deserialized, not just Body, so
                                // AddressesByComunaResponse must model the full envelope.
                                var addressListResponse = JsonConvert.DeserializeObject<AddressesByComunaResponse>(httpContent);

                                // Message here is the enum name of the HTTP status, so a success
                                // always carries "OK".
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = addressListResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else {
                                // The whole parsed object is passed on, so PrepareErrorResponse
                                // can read the result code and any other fields the service
                                // returned.
                                serviceResponse = PrepareErrorResponse(serviceResponse, objectRetrieveResponse);
                            }
                        } else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value) {
                            // Clearing the cached token for this service type makes the next
                            // CallToken fetch a new one, and the repeated call then sends the same
                            // request again with it, once; a further 401 gets the HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // The flag is set before the nested call, so if that call also gets a
                            // 401 it takes the PrepareHttpError branch instead of recursing again.
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetAddressByComuna(request);
                        } else {
                            // Covers every non-200 status other than a first 401, and also a 401
                            // seen while the retry flag is already set.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                } else {
                    // With no network no token is requested and nothing is posted.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            } catch (Exception ex) {
                // Catches failures from any step above, including token retrieval, the post, JSON
                // parsing and the nested retry call.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow as GetAddressByComuna with a ClientNumberRequest; on code "0" the body is a
        /// ClientNumberResponse.
        /// </summary>
        public async Task<ServiceResponse> GetClientNumber(ClientNumberRequest request) {
            var serviceResponse = new ServiceResponse();

            try {
                if (GetNetworkStatus()) {
                    var urlEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    var token = await CallToken(urlEnvironment);

                    // As above, a missing token leaves the default response as the result.
                    if (!string.IsNullOrEmpty(token)) {
                        PrepareClient(token);

                        var jObject = JsonConvert.SerializeObject(request);
                        
                        var content = new StringContent(jObject, Encoding.UTF8, "application/json");

                        // Uses the same RETRIEVE_PATH as every other method here; only the
                        // serialized request type tells the service which lookup is wanted.
                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServices(urlEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var httpContent = await requestClientRetrieve.Content.ReadAsStringAsync();

                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK) {
                            var objectRetrieveResponse = JObject.Parse(httpContent);
                            var code = objectRetrieveResponse["Body"]["CodigoResultado"].ToString();
                            
                            // Only the exact text "0" counts as success; any other code, for
                            // example "5", goes to PrepareErrorResponse with the parsed reply.
                            if (code.Equals("0")) {

                                // Deserialized from the raw text again rather than from the parsed
                                // JObject, so the reply is parsed twice on success.
                                var clientListResult = JsonConvert.DeserializeObject<ClientNumberResponse>(httpContent);

                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = clientListResult;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else {
                                serviceResponse = PrepareErrorResponse(serviceResponse, objectRetrieveResponse);
                            }
                        } else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value) {
                            // Clearing the cached token for this service type makes the next
                            // CallToken fetch a new one, and the repeated call then sends the same
                            // request again with it, once; a further 401 gets the HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retried call repeats the network check, URL lookup and token
                            // fetch. Because the cache entry was just emptied, CallToken has to
                            // obtain a new token.
                            serviceResponse = await GetClientNumber(request);

                        } else {
                            // The response is built from the HttpResponseMessage alone; the body
                            // text read above is not passed along.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                } else {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            } catch (Exception ex) {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow with a MunicipalitiesRequest; a "0" result yields a MunicipalitiesResponse
        /// body.
        /// </summary>
        public async Task<ServiceResponse> GetMunicipalities(MunicipalitiesRequest request) {
            var serviceResponse = new ServiceResponse();

            try {
                if (GetNetworkStatus()) {
                    var urlEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    var token = await CallToken(urlEnvironment);

                    if (!string.IsNullOrEmpty(token)) {
                        PrepareClient(token);

                        var jObject = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jObject, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServices(urlEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        // Read before the status check, so reading the content can also throw into
                        // the catch for any status.
                        var httpContent = await requestClientRetrieve.Content.ReadAsStringAsync();


                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK) {
                            var objectRetrieveResponse = JObject.Parse(httpContent);
                            var code = objectRetrieveResponse["Body"]["CodigoResultado"].ToString();

                            // Success needs both HTTP 200 and a "0" result code; a 200 with
                            // another code still returns Success unset.
                            if (code.Equals("0")) {
                                var municipalitiesResult = JsonConvert.DeserializeObject<MunicipalitiesResponse>(httpContent);

                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = municipalitiesResult;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else {
                                serviceResponse = PrepareErrorResponse(serviceResponse, objectRetrieveResponse);
                            }
                        } else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value) {
                            // Clearing the cached token for this service type makes the next
                            // CallToken fetch a new one, and the repeated call then sends the same
                            // request again with it, once; a further 401 gets the HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The awaited result of the nested call replaces serviceResponse
                            // whole, so whatever it returns, including a no-network or exception
                            // response, is what this call returns.
                            serviceResponse = await GetMunicipalities(request);
                        } else {
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                } else {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            } catch (Exception ex) {
                // Also catches a malformed JSON body on a 200 reply, which makes JObject.Parse
                // throw.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow with a LocalityByMunicipalityRequest; a "0" result yields a
        /// LocalityByMunicipalityResponse body.
        /// </summary>
        public async Task<ServiceResponse> GetLocalityByMunicipality(LocalityByMunicipalityRequest request) {
            var serviceResponse = new ServiceResponse();

            try {
                if (GetNetworkStatus()) {
                    var urlEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    var token = await CallToken(urlEnvironment);

                    if (!string.IsNullOrEmpty(token)) {
                        PrepareClient(token);

                        var jObject = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jObject, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServices(urlEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var httpContent = await requestClientRetrieve.Content.ReadAsStringAsync();

                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK) {
                            var objectRetrieveResponse = JObject.Parse(httpContent);
                            // ToString on the token gives its text form, so a numeric or string
                            // code compares the same way below.
                            var code = objectRetrieveResponse["Body"]["CodigoResultado"].ToString();

                            if (code.Equals("0")) {
                                // Any shape mismatch between the reply and
                                // LocalityByMunicipalityResponse that makes deserialization throw
                                // is handled by the catch, not reported as a service error.
                                var retrieveResult = JsonConvert.DeserializeObject<LocalityByMunicipalityResponse>(httpContent);

                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = retrieveResult;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else {
                                serviceResponse = PrepareErrorResponse(serviceResponse, objectRetrieveResponse);
                            }
                        } else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value) {
                            // Clearing the cached token for this service type makes the next
                            // CallToken fetch a new one, and the repeated call then sends the same
                            // request again with it, once; a further 401 gets the HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Retries with the same request object, which is serialized again in
                            // the nested call.
                            serviceResponse = await GetLocalityByMunicipality(request);
                        } else {
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                } else {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            } catch (Exception ex) {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow with a ClientInfoRequest and a ClientInfoResponse body. This method has no 401
        /// branch, so an unauthorized reply goes straight to PrepareHttpError and the cached token
        /// is left as it is.
        /// </summary>
        public async Task<ServiceResponse> GetClientInfo(ClientInfoRequest request) {
            var serviceResponse = new ServiceResponse();

            try {
                if (GetNetworkStatus()) {
                    var urlEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    var token = await CallToken(urlEnvironment);

                    if (!string.IsNullOrEmpty(token)) {
                        PrepareClient(token);

                        var jObject = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jObject, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServices(urlEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var httpContent = await requestClientRetrieve.Content.ReadAsStringAsync();

                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK) {
                            var objectRetrieveResponse = JObject.Parse(httpContent);
                            var code = objectRetrieveResponse["Body"]["CodigoResultado"].ToString();

                            // As in the other methods, the result code is compared as text against
                            // "0".
                            if (code.Equals("0")) {
                                var clientInfoResult = JsonConvert.DeserializeObject<ClientInfoResponse>(httpContent);

                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = clientInfoResult;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else {
                                serviceResponse = PrepareErrorResponse(serviceResponse, objectRetrieveResponse);
                            }
                        } else {
                            // Handles every non-200 status here, 401 included, since this method
                            // has no retry path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                } else {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            } catch (Exception ex) {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            // Single exit point: every branch above, including token failure, no network and
            // exceptions, returns through here.
            return serviceResponse;
        }

    }
}
