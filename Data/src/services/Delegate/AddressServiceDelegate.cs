/*
 * Wraps address lookups and maintenance-schedule reads in a `ServiceResponse`, with one public
 * async method per remote call. The token-backed methods resolve the environment for the type of
 * `Instance` from `ServicesConstants`, get a token with `CallToken` and prepare the shared client.
 * They then send a GET and, on a 200 whose `JSON.Codigo` is "1", deserialize the body into a typed
 * model. On a 401 they clear the cached token in `ServiceDataManager.tokensServices` and re-enter
 * the same method, with the `retryingAfterUnauthorized` flag sending any further 401 to
 * `PrepareHttpError`. The spreadsheet methods skip tokens and return a raw `JToken`, and every
 * method checks `GetNetworkStatus` first and routes thrown exceptions through
 * `PrepareReponseException`.
 */
using System.Threading.Tasks;
using Data.models.Environment;
using Data.services.Base;
using Data.models.Request.Address;
using Data.services.Properties;
using System;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Data.models.Response.Address;
using Data.services.Result;
using Data.services.Caching;
using Data.models.Request.Address.Retrieve;

namespace Data.services.Delegate
{
    /// <summary>
    /// Sealed, with a private constructor, so it cannot be created with new outside this class; the
    /// type of the inherited `Instance` keys both the service-URL lookup and the per-service token
    /// cache.
    /// </summary>
    public sealed class AddressServiceDelegate : ServiceBase<AddressServiceDelegate>
    {
        private AddressServiceDelegate()
        {
        }

        /// <summary>
        /// Finds addresses near a coordinate. The result carries an `AddressRetriveResponse` only
        /// when the call returns 200 and `JSON.Codigo` is "1". A 200 with any other code, or an
        /// empty token, returns the response exactly as it was constructed.
        /// </summary>
        public async Task<ServiceResponse> FindDireccionByXY(FindDireccionByXYBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // Two lookups chained: `TYPE_SERVICE` turns the type of `Instance` into a
                    // service key, and `SERVICE_URL` turns that key into the environment used for
                    // both the token call and the retrieve path.
                    ModelEnvironment defaultModelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenData = await CallToken(defaultModelEnvironment);
                    // A null or empty token skips the request entirely, so no success or error
                    // fields are filled in.
                    if (!string.IsNullOrEmpty(tokenData))
                    {
                        PrepareClient(tokenData);
                        // Rewritten on the request object before the URL is built; the retry after
                        // a 401 passes the same object, so it already holds 51 and is left as is.
                        if (request.id_pais == 56)
                            request.id_pais = 51;

                        // The level, count and distance are fixed here at id_pais 4, 100 results
                        // and 100 distance. Lat and lon are written with "." as the decimal
                        // mark.
                        string lat = request.lat.ToString().Replace(",", ".");
                        string lon = request.lon.ToString().Replace(",", ".");
                        // Built by plain concatenation: `id_pais` and `tipo_nivel` are inserted
                        // through their `ToString` values without escaping, while the level, count
                        // and distance parameters are constants.
                        HttpResponseMessage requestNewRequest = await HttpClient.GetAsync(getURLServices(defaultModelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH) + "/finddirectionByXY?id_pais=" + request.id_pais + "&id_nivel=4&cant=100&tipo_nivel=" + request.tipo_nivel + "&lat=" + lat + "&lon=" + lon + "&distance=100");
                        // The body is read for every status, but only the OK branch parses it.
                        string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            JObject paramJson = JObject.Parse(htmlResult);
                            // If the body has no JSON key, the first indexer yields null and the
                            // second throws, which ends in the catch. A Codigo other than "1"
                            // leaves the response unfilled.
                            if (paramJson["JSON"]["Codigo"].ToString() == "1")
                            {
                                // The same text is parsed twice: once as a `JObject` for the code
                                // check, then into the typed model.
                                AddressRetriveResponse jsonResponse = JsonConvert.DeserializeObject<AddressRetriveResponse>(htmlResult);
                                // Message holds the status name, "OK", not text from the server.
                                serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                                serviceResponse.ResponseBody = jsonResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // A 401 clears the cached token for this service type so that
                            // CallToken fetches a new one. The method then calls itself once; a
                            // further 401 is turned into an HTTP error response.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call's whole result, success or failure, replaces this
                            // response; it repeats the token fetch, client preparation and URL
                            // build from scratch.
                            serviceResponse = await FindDireccionByXY(request);
                        }
                        else
                        {
                            // Any other status, or a second 401, is turned into an HTTP error
                            // response.
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
                        }
                    }
                }
                else
                {
                    // Offline, neither a token nor a request is attempted.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Catches network failures, JSON parse errors and missing keys from any step
                // above, including those inside a nested retry that escaped its own catch.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow as `FindDireccionByXY`, with three differences. The client is prepared by
        /// `PrepareClientAddressPe`, `id_pais` is sent unchanged, and the URL has no `tipo_nivel`
        /// and uses distance=50 instead of 100.
        /// </summary>
        public async Task<ServiceResponse> FindDireccionByXY_PE(FindDireccionByXYBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment defaultModelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenData = await CallToken(defaultModelEnvironment);
                    if (!string.IsNullOrEmpty(tokenData))
                    {
                        PrepareClientAddressPe(tokenData);

                        // `ToString` follows the current culture: under a comma-decimal culture
                        // -12.0464 prints as "-12,0464" and becomes "-12.0464", while under a
                        // dot-decimal culture Replace changes nothing.
                        string lat = request.lat.ToString().Replace(",", ".");
                        string lon = request.lon.ToString().Replace(",", ".");
                        HttpResponseMessage requestNewRequest = await HttpClient.GetAsync(getURLServices(defaultModelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH) + "/finddirectionByXY?id_pais=" + request.id_pais + "&id_nivel=4&cant=100&lat=" + lat + "&lon=" + lon + "&distance=50");
                        string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();

                        if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            JObject paramJson = JObject.Parse(htmlResult);
                            // Same Codigo gate as the other token-backed lookups; any code other
                            // than "1" returns the fresh response.
                            if (paramJson["JSON"]["Codigo"].ToString() == "1")
                            {
                                AddressRetriveResponse jsonResponse = JsonConvert.DeserializeObject<AddressRetriveResponse>(htmlResult);
                                serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                                serviceResponse.ResponseBody = jsonResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the cached token makes `CallToken` in the nested call fetch
                            // a new one; setting the flag first makes a second 401 fall through to
                            // `PrepareHttpError`.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await FindDireccionByXY_PE(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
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
        
        /// <summary>
        /// Overload that takes a raw query string instead of a body, with no token, no client
        /// preparation and no 401 retry. The query is appended without escaping, so the caller must
        /// pass it already encoded.
        /// </summary>
        public async Task<ServiceResponse> FindDireccionByXY(string query)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    string urlServices = "https://docs.google.com/a/google.com/spreadsheets/d/YOUR_SPREADSHEET_ID/gviz/tq?key=YOUR_GOOGLE_API_KEY&tq=";

                    HttpResponseMessage requestNewRequest = await HttpClient.GetAsync(urlServices + query);
                    string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();
                    // The reply is JSON wrapped in a callback call: Replace removes the fixed
                    // prefix and Substring removes the last two characters. For a body such as
                    // prefix{"table":{...}}); this leaves {"table":{...}}.
                    htmlResult = htmlResult.Replace("/*O_o*/\ngoogle.visualization.Query.setResponse(", "");
                    // This runs before the status check, so a body shorter than two characters
                    // throws `ArgumentOutOfRangeException`. The catch then reports it as an
                    // exception rather than an HTTP error.
                    htmlResult = htmlResult.Substring(0, htmlResult.Length - 2);

                    if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject paramJson = JObject.Parse(htmlResult);
                        serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                        // ResponseBody is the raw rows token, not a typed model. If table has no
                        // rows key the indexer yields null while Success is still set; if table
                        // itself is missing, the second indexer throws.
                        serviceResponse.ResponseBody = paramJson["table"]["rows"];
                        serviceResponse.StatusCode = ResponseStatusCode.OK;
                        serviceResponse.Success = true;
                    }
                    else
                    {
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

        /// <summary>
        /// Same as the string overload of `FindDireccionByXY`, including the unwrapping and its
        /// two-character trim, except that the request goes through `HttpClientWithoutSSLPinning`.
        /// </summary>
        public async Task<ServiceResponse> FindDireccionByXYCO(string query)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    string urlServices = "https://docs.google.com/a/google.com/spreadsheets/d/YOUR_SPREADSHEET_ID/gviz/tq?key=YOUR_GOOGLE_API_KEY&tq=";

                    HttpResponseMessage requestNewRequest = await HttpClientWithoutSSLPinning.GetAsync(urlServices + query);
                    string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();
                    htmlResult = htmlResult.Replace("/*O_o*/\ngoogle.visualization.Query.setResponse(", "");
                    htmlResult = htmlResult.Substring(0, htmlResult.Length - 2);

                    if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject paramJson = JObject.Parse(htmlResult);
                        serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                        serviceResponse.ResponseBody = paramJson["table"]["rows"];
                        serviceResponse.StatusCode = ResponseStatusCode.OK;
                        serviceResponse.Success = true;
                    }
                    else
                    {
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

        /// <summary>
        /// Reads the mantenimientos range of a spreadsheet through the Sheets v4 values endpoint,
        /// without a token. A 200 returns the values array as a raw `JToken`.
        /// </summary>
        public async Task<ServiceResponse> FindBlackoutSchedule()
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    string urlServices = "https://sheets.googleapis.com/v4/spreadsheets/YOUR_SCHEDULE_SPREADSHEET_ID/values/mantenimientos?key=YOUR_GOOGLE_API_KEY";

                    HttpResponseMessage requestNewRequest = await HttpClient.GetAsync(urlServices);
                    string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();

                    if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject paramJson = JObject.Parse(htmlResult);
                        serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                        // If the reply has no values key, ResponseBody is null while Success is
                        // still true.
                        serviceResponse.ResponseBody = paramJson["values"];
                        serviceResponse.StatusCode = ResponseStatusCode.OK;
                        serviceResponse.Success = true;
                    }
                    else
                    {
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

        /// <summary>
        /// Same as `FindBlackoutSchedule`, but sent through `HttpClientWithoutSSLPinning`, with the
        /// host taken from `ServicesConstants.BackendUrl` when that is not null.
        /// </summary>
        public async Task<ServiceResponse> FindBlackoutScheduleCO()
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // The ?? operator falls back only when BackendUrl is null; any other value,
                    // including an empty string, is used as the prefix as it stands.
                    string urlServices = (ServicesConstants.BackendUrl ?? "https://sheets.googleapis.com") + "/v4/spreadsheets/YOUR_SCHEDULE_SPREADSHEET_ID/values/mantenimientos?key=YOUR_GOOGLE_API_KEY";

                    HttpResponseMessage requestNewRequest = await HttpClientWithoutSSLPinning.GetAsync(urlServices);
                    string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();

                    if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject paramJson = JObject.Parse(htmlResult);
                        serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                        serviceResponse.ResponseBody = paramJson["values"];
                        serviceResponse.StatusCode = ResponseStatusCode.OK;
                        serviceResponse.Success = true;
                    }
                    else
                    {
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

        /// <summary>
        /// Free-text address search over the token-backed service. Here `id_pais` is a string, so
        /// the 56-to-51 rewrite compares text: "56" matches, "056" does not.
        /// </summary>
        public async Task<ServiceResponse> FindFreeString(FindFreeStringBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment defaultModelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenData = await CallToken(defaultModelEnvironment);

                    if (!string.IsNullOrEmpty(tokenData))
                    {
                        PrepareClient(tokenData);
                        if (request.id_pais == "56")
                            request.id_pais = "51";

                        // busqueda is escaped, and null is sent as an empty parameter; "Av Lima
                        // 123" goes out as "Av%20Lima%20123". `id_pais` and cant are appended as
                        // they stand, and tipo is fixed to DIRECCION.
                        HttpResponseMessage requestNewRequest = await HttpClient.GetAsync(getURLServices(defaultModelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH) + "/findFreeString?busqueda=" + Uri.EscapeDataString(request.busqueda ?? string.Empty) + "&tipo=DIRECCION&id_pais=" + request.id_pais + "&cant=" + request.cant);
                        string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            JObject paramJson = JObject.Parse(htmlResult);
                            // A code other than "1" returns the fresh response with no error
                            // details.
                            if (paramJson["JSON"]["Codigo"].ToString() == "1")
                            {
                                FindFreeStringResponse jsonResponse = JsonConvert.DeserializeObject<FindFreeStringResponse>(htmlResult);
                                serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                                serviceResponse.ResponseBody = jsonResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retry receives the same request object, whose `id_pais` already
                            // reads "51" if it was rewritten above.
                            serviceResponse = await FindFreeString(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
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

        /// <summary>
        /// Free-text search prepared with `PrepareClientAddressPe` and without the `id_pais`
        /// rewrite. It is the only method here that turns a 200 with a code other than "1" into an
        /// error response.
        /// </summary>
        public async Task<ServiceResponse> FindFreeStringPE(FindFreeStringBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment defaultModelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenData = await CallToken(defaultModelEnvironment);
                    if (!string.IsNullOrEmpty(tokenData))
                    {
                        PrepareClientAddressPe(tokenData);

                        HttpResponseMessage requestNewRequest = await HttpClient.GetAsync(getURLServices(defaultModelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH) + "/findFreeString?busqueda=" + Uri.EscapeDataString(request.busqueda ?? string.Empty) + "&tipo=DIRECCION&id_pais=" + request.id_pais + "&cant=" + request.cant);
                        string htmlResult = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            JObject paramJson = JObject.Parse(htmlResult);
                            if (paramJson["JSON"]["Codigo"].ToString() == "1")
                            {
                                FindFreeStringResponse jsonResponse = JsonConvert.DeserializeObject<FindFreeStringResponse>(htmlResult);
                                serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                                serviceResponse.ResponseBody = jsonResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // PrepareErrorResponse receives the already parsed `JObject`, not
                                // the raw text.
                                serviceResponse = PrepareErrorResponse(serviceResponse, paramJson);
                            }
                        }
                        else if (requestNewRequest.StatusCode == System.Net.HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // One retry with a fresh token; the flag set above routes a second 401
                            // to `PrepareHttpError`.
                            serviceResponse = await FindFreeStringPE(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the token call, the request, parsing or a nested retry is
                // turned into the returned response here.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

    }
}
