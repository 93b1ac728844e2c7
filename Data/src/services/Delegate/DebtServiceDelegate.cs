/*
 * Wraps the debt retrieve and update endpoints for the caller. Each public method checks
 * connectivity, looks up the environment for this delegate type, obtains a token through CallToken
 * and posts the serialized request as UTF-8 JSON to either RETRIEVE_PATH or UPDATE_PATH. On an
 * HTTP 200 reply it reads Body.CodigoResultado to decide success. In the object overloads, the
 * request's Header.SistemaOrigen and Header.CodSistema also pick which response model is
 * deserialized and which codes are accepted. The cached token in ServiceDataManager.tokensServices
 * is keyed by the delegate type, and the object overloads share the retryingAfterUnauthorized flag
 * that limits the 401 retry to one. Exceptions raised inside the try block are folded into the
 * returned ServiceResponse rather than rethrown.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Response.Debt.Create;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    /// <summary>
    /// Singleton delegate for the debt endpoints; the private constructor leaves creation to
    /// ServiceBase, and Instance.GetType() selects both the environment and the cached token slot.
    /// </summary>
    public sealed class DebtServiceDelegate:ServiceBase<DebtServiceDelegate>
    {
        private DebtServiceDelegate()
        {
        }
        /// <summary>
        /// Fetches instalment options for a request object whose serialized JSON must carry
        /// Header.SistemaOrigen and Header.CodSistema; the reply type is picked from the origin
        /// system and the result code.
        /// </summary>
        public async Task<ServiceResponse> GetDebtsParcelOptions(object request)
        {
            // Created before the try so that the catch can still fill this same object by ref and
            // return it.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                // When there is no network, no token request or post is attempted, and the else
                // branch sets the no-internet response.
                if (GetNetworkStatus())
                {
                    // Two dictionary lookups keyed by this type; a missing key throws and is
                    // turned into an exception response by the catch below.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    // The token is awaited before PrepareClient, so the client is only prepared
                    // once a non-empty token exists.
                    string serviceToken; string token = await CallToken(modelEnvironment);
                    // An empty or null token skips the call entirely, so the caller gets the
                    // untouched default ServiceResponse rather than an error.
                    serviceToken = token; if (!string.IsNullOrEmpty(serviceToken))
                    {
                        // PrepareClient is the only place this method hands the token to the
                        // client, so it has to run before the post below.
                        PrepareClient(serviceToken);
                        // Default serializer settings write null properties as JSON null rather
                        // than omitting them. This same string is both posted and later parsed
                        // back for the header codes.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        // Because one string feeds both the posted content and the later
                        // JObject.Parse, the header codes read back always match what was sent.
                        StringContent stringContet = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        // Retrieve calls use the RETRIEVE_PATH constant of the resolved
                        // environment, and getURLServices builds the address from the two.
                        HttpResponseMessage requestDebtRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContet);
                        // The body is read as a string for every status code, although only the
                        // 200 branch parses it.
                        string jResponse; string jsonResponse = await requestDebtRetrieve.Content.ReadAsStringAsync();
                        // Only an exact 200 enters the result-code checks. Another 2xx code such
                        // as 201 falls through to PrepareHttpError.
                        jResponse = jsonResponse; if (requestDebtRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The origin and system codes are read back from the serialized
                            // request, so the request object must serialize a Header with these
                            // property names; a missing Header throws and reaches the catch.
                            JObject jsonParsed = JObject.Parse(jsonObjRequest); string requestOriginSystemCode = Convert.ToString(jsonParsed["Header"]["SistemaOrigen"]); string requestSystemCode = Convert.ToString(jsonParsed["Header"]["CodSistema"]);
                            // A reply without Body or Body.CodigoResultado throws here and becomes
                            // an exception response, not an error response.
                            JObject jsonResponseParsed = JObject.Parse(jResponse); string responseCodeResult = jsonResponseParsed["Body"]["CodigoResultado"].ToString(); bool success = false;
                            // The branches are independent ifs on distinct origin codes, so at
                            // most one sets the body; "100" means success only for EDEL and SFDC.
                            if (requestOriginSystemCode == "EDEL" && responseCodeResult == "100")
                            {
                                // The success flag alone later chooses between the OK fields and
                                // PrepareErrorResponse; whether a body was set is not checked.
                                success = true;
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponsePE>(jResponse);
                                serviceResponse.ResponseBody = debtResponse;
                            }
                            if (requestOriginSystemCode == "SFDC" && responseCodeResult == "100")
                            {
                                success = true;
                                // SFDC shares code "100" with EDEL but is read into
                                // GetDebtsECResponse, a different model from the EDEL one.
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsECResponse>(jResponse);
                                serviceResponse.ResponseBody = debtResponse;
                            }
                            // COD accepts both "0" and "ERR000" as success.
                            if (requestOriginSystemCode == "COD")
                            {
                                if (responseCodeResult == "0" || responseCodeResult == "ERR000")
                                {
                                    success = true;
                                    var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponseCOL>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                }
                            }
                            // OH reuses the COD model but accepts only "0", so an OH reply of
                            // "ERR000" goes to the error path here.
                            if (requestOriginSystemCode == "OH" && responseCodeResult == "0")
                            {
                                success = true;
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponseCOL>(jResponse);
                                serviceResponse.ResponseBody = debtResponse;
                            }
                            // The Rio system code is the third entry of BR_COD_SYSTEM_RIO; for APP
                            // with that system only "0" succeeds, and "SUC001" is not accepted.
                            if (requestOriginSystemCode == "APP" && requestSystemCode == ServicesConstants.BR_COD_SYSTEM_RIO[2])
                            {
                                if (responseCodeResult == "0")
                                {
                                    success = true;
                                    var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponseBR_RIO>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                }
                            }
                            else if (requestOriginSystemCode == "APP" && responseCodeResult == "SUC001")
                            {
                                // An APP request whose CodSistema is not the Rio code lands here.
                                // For example, APP with another system and "SUC001" yields the
                                // GOIAS model, while APP with the Rio code never reaches this
                                // branch even on "SUC001".
                                success = true;
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponseBRGOIAS>(jResponse);
                                serviceResponse.ResponseBody = debtResponse;
                            }
                            // Any origin or code not matched above falls through to
                            // PrepareErrorResponse built from the reply JSON.
                            if (success)
                            {
                                // Message holds the name of the HTTP status enum, which is "OK"
                                // here, not the service result code.
                                serviceResponse.Message = requestDebtRetrieve.StatusCode.ToString();
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // The helper's return value replaces serviceResponse, so the
                                // object returned to the caller is whatever PrepareErrorResponse
                                // gives back.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestDebtRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the cached token makes the recursive call fetch a fresh
                            // one; the call is retried once, and a second 401 is reported as an
                            // HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // The flag is set before recursing, so the nested call sees it and
                            // takes the HTTP error branch on a second 401 instead of recursing
                            // again.
                            retryingAfterUnauthorized.Value = true;
                            // The nested call redoes the network check, token fetch, serialization
                            // and post from the start, and its whole response replaces this one.
                            serviceResponse = await GetDebtsParcelOptions(request);
                        }
                        else
                        {
                            // Reached for any non-200 status other than a first 401, for example
                            // 400 or 500. It is also reached for a 401 while the retry flag is
                            // already set.
                            PrepareHttpError(ref serviceResponse, requestDebtRetrieve);
                        }
                    }
                }
                else
                {
                    // Only the MasterBase helper fills the response on this path; no token or HTTP
                    // work is done.
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Missing dictionary keys, JSON parse errors, indexing into a null header or body,
                // and exceptions from PostAsync all end here, so callers get a single exception
                // response shape.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Sends the chosen instalment option; the same header fields drive the reply type, but the
        /// accepted result codes differ per origin from those of the retrieve call.
        /// </summary>
        public async Task<ServiceResponse> SetDebtsParcelOptions(object request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // Same environment lookup as the retrieve method; the two methods differ only
                    // in the path constant they post to.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string serviceToken; string token = await CallToken(modelEnvironment);
                    serviceToken = token; if (!string.IsNullOrEmpty(serviceToken))
                    {
                        PrepareClient(serviceToken);
                        // Default settings again, so null properties are sent as JSON null and the
                        // Header lookup below throws if Header was null.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent stringContet = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        // The request is parsed before posting, so a request without Header fails
                        // before any network call is made.
                        JObject jsonParsed = JObject.Parse(jsonObjRequest);
                        // Only SistemaOrigen is read before the post; CodSistema is read later and
                        // only after a 200 reply.
                        string requestOriginSystemCode = Convert.ToString(jsonParsed["Header"]["SistemaOrigen"]);
                        // Update calls post to UPDATE_PATH, not RETRIEVE_PATH.
                        HttpResponseMessage requestDebtRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), stringContet);
                        string jResponse; string jsonResponse = await requestDebtRetrieve.Content.ReadAsStringAsync();
                        jResponse = jsonResponse; if (requestDebtRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // A 200 reply that lacks Body or Body.CodigoResultado throws here and
                            // becomes an exception response.
                            JObject jsonResponseParsed = JObject.Parse(jResponse); string responseCodeResult = jsonResponseParsed["Body"]["CodigoResultado"].ToString(); bool success = false;
                            // CodSistema is needed only to separate Rio APP requests from other
                            // APP requests in the branches below.
                            string requestSystemCode = Convert.ToString(jsonParsed["Header"]["CodSistema"]);
                            // EDEL reuses the retrieve-side PE model. There is no SFDC branch in
                            // this method, so an SFDC request always ends in PrepareErrorResponse
                            // unless an exception occurs first.
                            if (requestOriginSystemCode == "EDEL" && responseCodeResult == "100")
                            {
                                success = true;
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponsePE>(jResponse);
                                serviceResponse.ResponseBody = debtResponse;
                            }
                            if (requestOriginSystemCode == "COD")
                            {
                                if (responseCodeResult == "0" || responseCodeResult == "ERR000")
                                {
                                    success = true;
                                    // COD uses the update-side COL model, not the retrieve-side
                                    // one, with the same "0" or "ERR000" codes.
                                    var debtResponse = JsonConvert.DeserializeObject<SetDebtsParcelOptionsResponseCOL>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                }
                            }
                            if (requestOriginSystemCode == "OH")
                            {
                                // OH accepts "000" as well as "0" here, while the retrieve call
                                // accepts only "0".
                                if (responseCodeResult == "000" || responseCodeResult == "0")
                                {
                                    success = true;
                                    var debtResponse = JsonConvert.DeserializeObject<SetDebtsParcelOptionsResponseCOLFaro>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                }
                            }
                            if (requestOriginSystemCode == "CH")
                            {
                                // For CH, a numeric code from 0 to 10 counts as success; other
                                // numbers fail, e.g. "11" goes to the error path.
                                if (Int32.TryParse(responseCodeResult, out int code))
                                {
                                    if (code >= 0 && code <= 10)
                                    {
                                        success = true;
                                        var debtResponse = JsonConvert.DeserializeObject<SetDebtParceloptionResponseCL>(jResponse);
                                        serviceResponse.ResponseBody = debtResponse;
                                    }
                                }
                                else
                                {
                                    // A non-numeric CH code such as "ABC" still counts as success
                                    // with the body set. The shared success block that follows
                                    // then overwrites this Message and StatusCode with "OK" and
                                    // ResponseStatusCode.OK.
                                    success = true;
                                    var debtResponse = JsonConvert.DeserializeObject<SetDebtParceloptionResponseCL>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                    serviceResponse.Message = "Resultado desconocido";
                                    serviceResponse.StatusCode = 1;
                                }
                            }
                            if (requestOriginSystemCode == "APP" && requestSystemCode == ServicesConstants.BR_COD_SYSTEM_RIO[2])
                            {
                                // For Rio, the listed ERR codes are accepted as success, so
                                // callers must inspect the body to tell them apart from "0".
                                if (responseCodeResult == "0" || responseCodeResult == "002" || responseCodeResult == "003" || responseCodeResult == "004" || responseCodeResult ==  "ERR041" || responseCodeResult == "ERR040" || responseCodeResult == "ERR047")
                                {
                                    success = true;
                                    // The Update namespace model is used here, not the Retrieve
                                    // model that the retrieve method uses for Rio.
                                    var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Update.SetDebtsParcelOptionsResponseBR_RIO>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                }
                            }
                            else if (requestOriginSystemCode == "APP")
                            {
                                // Non-Rio APP accepts "SUC001" and the same three ERR codes as
                                // Rio, but not "0". For example, a non-Rio APP reply of "0" goes
                                // to the error path.
                                if (responseCodeResult == "SUC001" || responseCodeResult == "ERR041" || responseCodeResult == "ERR040" || responseCodeResult == "ERR047")
                                {
                                    success = true;
                                    var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Update.SetDebtsParcelOptionsResponseBRGOIAS>(jResponse);
                                    serviceResponse.ResponseBody = debtResponse;
                                }
                            }
                            if (success)
                            {
                                serviceResponse.Message = requestDebtRetrieve.StatusCode.ToString();
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every origin or code combination not matched above ends here,
                                // including SFDC and any unknown origin.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestDebtRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Same single 401 retry as the retrieve call, after the cached
                            // token is cleared.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The recursive call serializes and posts the same request object
                            // again to UPDATE_PATH, so the update is sent a second time.
                            serviceResponse = await SetDebtsParcelOptions(request);
                        }
                        else
                        {
                            // Handles every non-200 status except a first 401, and also a repeated
                            // 401.
                            PrepareHttpError(ref serviceResponse, requestDebtRetrieve);
                        }
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the header lookup done before the post also land here, so no
                // request has been sent in that case.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Retrieves debts grouped by service; null properties are omitted from the JSON, so Header
        /// and SistemaOrigen must be set or the header lookup throws.
        /// </summary>
        public async Task<ServiceResponse> GetDebtsByServicesRequest(object request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string serviceToken; string token = await CallToken(modelEnvironment);
                    serviceToken = token; if (!string.IsNullOrEmpty(serviceToken))
                    {
                        PrepareClient(serviceToken);
                        string jsonObjRequest = JsonConvert.SerializeObject(request, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                        StringContent stringContet = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        // The request is parsed before the post, so a request with Header null or
                        // omitted fails before any network call.
                        JObject jsonParsed = JObject.Parse(jsonObjRequest);
                        string requestOriginSystemCode = Convert.ToString(jsonParsed["Header"]["SistemaOrigen"]);
                        // Posts to the same RETRIEVE_PATH constant as the parcel-option retrieve;
                        // only the request body differs between the two operations.
                        HttpResponseMessage requestNewRequest = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContet);
                        string jResponse; string jsonResponse = await requestNewRequest.Content.ReadAsStringAsync();
                        // success is declared outside the 200 branch, but it is only read inside
                        // that branch.
                        jResponse = jsonResponse; bool success = false;
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jResponse); string responseCodeResult = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            // "ERR000" succeeds for any origin; for OH a later match replaces the
                            // body with the Faro type.
                            if (responseCodeResult == "ERR000")
                            {
                                success = true;
                                var parcelsOptionsResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsByServiceResponse>(jResponse);
                                serviceResponse.ResponseBody = parcelsOptionsResponse;
                            }
                            // The codes here are distinct from "ERR000", so an OH "ERR000" reply
                            // keeps the GetDebtsByServiceResponse body, and only "0" or "000"
                            // gives the Faro type. A non-OH origin with "0", for example COD, goes
                            // to PrepareErrorResponse.
                            if (requestOriginSystemCode == "OH")
                            {
                                if (responseCodeResult == "0" || responseCodeResult == "000")
                                {
                                    success = true;
                                    var parcelsOptionsResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsByServiceResponseFaro>(jResponse);
                                    serviceResponse.ResponseBody = parcelsOptionsResponse;
                                }
                            }
                            if (success)
                            {
                                serviceResponse.Message = requestNewRequest.StatusCode.ToString();
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }

                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retry serializes again with the same null-omitting settings and
                            // re-posts, with the same one-retry limit through the shared flag.
                            serviceResponse = await GetDebtsByServicesRequest(request);
                        }
                        else
                        {
                            // Non-200 statuses other than a first 401 get the HTTP error response
                            // without the reply being parsed as JSON.
                            PrepareHttpError(ref serviceResponse, requestNewRequest);
                        }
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
        /// <summary>
        /// Typed overload that accepts only result code "100", whatever the origin.
        /// </summary>
        public async Task<ServiceResponse> GetDebtsParcelOptions(Data.models.Request.Debt.Retrieve.GetDebtsParcelOptionsRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string serviceToken; string token = await CallToken(modelEnvironment);
                    serviceToken = token; if (!string.IsNullOrEmpty(serviceToken))
                    {
                        PrepareClient(serviceToken);
                        // The typed request is posted as it is, and no header fields are read
                        // back, so the origin does not affect which codes succeed.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent stringContet = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage getDebtsParcelOptionsRequest =
                            await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContet);
                        string jResponse; string jsonResponse = await getDebtsParcelOptionsRequest.Content.ReadAsStringAsync();
                        jResponse = jsonResponse; if (getDebtsParcelOptionsRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jResponse);
                            string responseCodeResult = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            // Only "100" succeeds. For example, an OH reply of "0", which the
                            // object overload accepts, becomes an error response here.
                            if (responseCodeResult == "100")
                            {
                                // The reply is read into the general GetDebtsParcelOptionsResponse
                                // model, whatever the origin.
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Retrieve.GetDebtsParcelOptionsResponse>(jResponse);
                                serviceResponse.Message = getDebtsParcelOptionsRequest.StatusCode.ToString();
                                serviceResponse.ResponseBody = debtResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (getDebtsParcelOptionsRequest.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Here a 401 only clears the token with no retry, so the caller
                            // receives an HTTP error response.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, getDebtsParcelOptionsRequest);
                        }
                        else
                        {
                            // Every other non-200 status reaches the same HTTP error helper as the
                            // 401 branch; that branch only adds the token clearing.
                            PrepareHttpError(ref serviceResponse, getDebtsParcelOptionsRequest);
                        }
                    }
                }
                else
                {
                    // No token or HTTP work happens without network.
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // A reply missing Body or CodigoResultado throws and is reported here, as in the
                // other methods.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Typed update that accepts only "100"; on 401 it clears the token and does not retry.
        /// </summary>
        public async Task<ServiceResponse> setDebtsParcelOption(Data.models.Request.Debt.Update.SetDebtsParcelOptionsRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string serviceToken; string token = await CallToken(modelEnvironment);
                    serviceToken = token; if (!string.IsNullOrEmpty(serviceToken))
                    {
                        PrepareClient(serviceToken);
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent stringContet = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // Posts to UPDATE_PATH like SetDebtsParcelOptions, but with a typed
                        // request and no branching on origin.
                        HttpResponseMessage setDebtsParcelOptionsRequest = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), stringContet);
                        string jResponse; string jsonResponse = await setDebtsParcelOptionsRequest.Content.ReadAsStringAsync();
                        jResponse = jsonResponse; if (setDebtsParcelOptionsRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jResponse); string responseCodeResult = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            // Only "100" succeeds, so codes the object overload accepts, such as
                            // "SUC001" or "0", are error responses here.
                            if (responseCodeResult == "100")
                            {
                                // The reply is read into the Update namespace's general model, not
                                // an origin-specific one.
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Debt.Update.SetDebtsParcelOptionsResponse>(jResponse);
                                serviceResponse.Message = setDebtsParcelOptionsRequest.StatusCode.ToString();
                                serviceResponse.ResponseBody = debtResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (setDebtsParcelOptionsRequest.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The cached slot for this delegate type is emptied, yet this call
                            // still returns the HTTP error and does not retry.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, setDebtsParcelOptionsRequest);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, setDebtsParcelOptionsRequest);
                        }
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the token call, the post or JSON parsing all become the
                // exception response.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
