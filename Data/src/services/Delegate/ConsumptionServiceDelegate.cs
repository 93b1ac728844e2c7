/*
 * Sends consumption queries (historical, date-range, minimum/maximum, smart-meter, hourly, weekly,
 * monthly and goal) as JSON POSTs to a single retrieve path and wraps each reply in a
 * ServiceResponse. Every public method follows the same sequence: check the network, resolve this
 * service's environment, obtain a token, prepare the client, post, then read the body. Each reply
 * is classified as success, business error or HTTP error, and any exception becomes an exception
 * response. The historical path also judges success by a result code that depends on the origin
 * system named in the request header. It can retry itself once after a 401, guarded by the shared
 * retryingAfterUnauthorized flag.
 */
#region Directives

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Consumption.Retrieve;
using Data.models.Request.SmartMeter.GoalConsumption;
using Data.models.Request.SmartMeter.HourlyConsumption;
using Data.models.Request.SmartMeter.MonthlyConsumption;
using Data.models.Request.SmartMeter.WeeklyConsumption;
using Data.models.Response.Consumption.Retrieve;
using Data.models.Response.SmartMeter.GoalConsumption;
using Data.models.Response.SmartMeter.HourlyConsumption;
using Data.models.Response.SmartMeter.MonthlyConsumption;
using Data.models.Response.SmartMeter.WeeklyConsumption;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using PluginConnectivity = global::Plugin.Connectivity;

#endregion

namespace Data.services.Delegate
{
    /// <summary>
    /// Service Delegate to call others services.
    /// </summary>
    public sealed class ConsumptionServiceDelegate : ServiceBase<ConsumptionServiceDelegate>
    {
        #region Constructors

        /// <summary>
        /// Callers outside the class cannot construct it. Every method works through the base
        /// class's Instance, whose runtime type is the key for the service URL table and the cached
        /// token table.
        /// </summary>
        private ConsumptionServiceDelegate() { }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Serializes the request and hands the JSON to CallServiceHistoricalConsumptions.
        /// districtCode is not forwarded, so the callee always sees its default value.
        /// </summary>
        public async Task<ServiceResponse> HistoricalConsumptions(GetHistoricalConsumptionsRequest request
                                                                 , string districtCode = "UNDEFINED")
        {
            // The serialized JSON must contain Header.SistemaOrigen, because the callee reads that
            // field back to decide which result code counts as success.
            string jsonObjRequest = JsonConvert.SerializeObject(request);
            ServiceResponse task = await CallServiceHistoricalConsumptions(jsonObjRequest);
            return task;
        }

        /// <summary>
        /// Overload for the GetHistoricalConsumptionsRequestFaro model. It sends the request
        /// through the same call and the same JSON-based origin check as the other overload.
        /// </summary>
        public async Task<ServiceResponse> HistoricalConsumptions(GetHistoricalConsumptionsRequestFaro request
                                                                 , string districtCode = "UNDEFINED")
        {
            string jsonObjRequest = JsonConvert.SerializeObject(request);
            ServiceResponse task = await CallServiceHistoricalConsumptions(jsonObjRequest);
            return task;
        }


        /// <summary>
        /// Posts raw request JSON and interprets the reply using the origin system named inside
        /// that JSON. Success needs HTTP 200 and an origin/result-code pair listed below. A 401
        /// triggers one recursive retry while retryingAfterUnauthorized.Value is false. Every
        /// exception, including a missing Header or Body node, is caught and converted by
        /// MasterBase.PrepareReponseException.
        /// </summary>
        public async Task<ServiceResponse> CallServiceHistoricalConsumptions(string jsonObjRequest
                                                                 , string districtCode = "UNDEFINED")
        {
            // If the token comes back null or empty, this object is returned as newly constructed,
            // with none of its fields set here.
            ServiceResponse response = new ServiceResponse();

            try
            {
                // When there is no network, no token is requested and nothing is posted; the
                // no-internet response is built instead.
                if (GetNetworkStatus())
                {
                    // Two lookups: the delegate's type gives its service kind, and that kind gives
                    // the environment holding the base URL. A missing key throws, which the catch
                    // below handles.
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // CallToken is given the resolved environment, so the token belongs to the
                    // same environment that receives the POST.
                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Runs before PostAsync so the client already carries this token when the
                        // request goes out.
                        PrepareClient(token);

                        StringContent httpContent
                            = new StringContent(jsonObjRequest
                                               , Encoding.UTF8, "application/json");

                        // Every method in this class posts to RETRIEVE_PATH of the environment;
                        // only the JSON body differs between the operations.
                        HttpResponseMessage requestConsumptionRetrieve
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                       , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                        , httpContent);


                        // The body is read before the status is checked, so it is available on the
                        // 200 path for parsing.
                        string json = await requestConsumptionRetrieve.Content.ReadAsStringAsync();

                        if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The request JSON is parsed again here; the origin system comes from
                            // what was sent, not from the reply.
                            JObject jsonObjRequestD = JObject.Parse(jsonObjRequest);

                            // A request without a Header object makes this indexer run on null and
                            // throw, which ends in the exception response.
                            string sistemaOrigen       = Convert.ToString(jsonObjRequestD["Header"]["SistemaOrigen"]);
                            JObject sobject            = JObject.Parse(json);
                            // Body.CodigoResultado is the business result code. HTTP 200 alone
                            // does not mean success here.
                            string statusCodeResultado = sobject["Body"]["CodigoResultado"].ToString();
                            // Set by at most one of the origin branches below, because each branch
                            // tests a different origin value. It stays false for any origin not
                            // listed.
                            bool finalizado            = false;

                            // "CH" is the only origin that accepts two spellings of success: "0"
                            // or "000".
                            if (sistemaOrigen == "CH")
                            {
                                if (statusCodeResultado == "0" ||
                                    statusCodeResultado == "000")
                                {
                                    finalizado = true;

                                    GetHistoricalConsumptionsResponse history
                                        = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponse>(json);

                                    response.ResponseBody = history;
                                }
                            }

                            // For example, origin "EDEL" with code "100" succeeds, while "EDEL"
                            // with "0" leaves finalizado false and goes to
                            // PrepareErrorResponseConsumption.
                            if (sistemaOrigen == "EDEL" &&
                                statusCodeResultado == "100")
                            {
                                finalizado = true;

                                GetHistoricalConsumptionsResponse history
                                    = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponse>(json);
                                response.ResponseBody = history;
                            }

                            // "COD" succeeds only on code "0".
                            if (sistemaOrigen == "COD" &&
                                statusCodeResultado == "0")
                            {
                                finalizado = true;

                                GetHistoricalConsumptionsResponse history
                                    = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponse>(json);

                                response.ResponseBody = history;
                            }

                            // "APP" uses the alphanumeric success code "SUC001".
                            if (sistemaOrigen == "APP" &&
                                statusCodeResultado == "SUC001")
                            {
                                finalizado = true;

                                GetHistoricalConsumptionsResponse history
                                    = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponse>(json);

                                response.ResponseBody = history;
                            }

                            // "COE" succeeds on "0". The body that is finally kept is the
                            // GetHistoricalConsumptionsResponseBR_CEARA model, not the generic
                            // one.
                            if (sistemaOrigen == "COE" &&
                                statusCodeResultado == "0")
                            {
                                finalizado = true;

                                GetHistoricalConsumptionsResponse history
                                    = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponse>(json);

                                // This assignment determines the body type callers receive for
                                // COE.
                                response.ResponseBody
                                    = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponseBR_CEARA>(json);
                            }

                            // "AMP" and "BR" share one rule: success on "0", with the body kept as
                            // GetHistoricalConsumptionsResponseBR_RIO.
                            if (sistemaOrigen == "AMP" ||
                                sistemaOrigen == "BR")
                            {
                                if (statusCodeResultado == "0")
                                {
                                    finalizado = true;

                                    GetHistoricalConsumptionsResponse history
                                        = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponse>(json);

                                    response.ResponseBody 
                                        = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponseBR_RIO>(json);
                                }
                            }

                            // "OH" succeeds on "000" and keeps the Faro response model.
                            if (sistemaOrigen == "OH" &&
                                statusCodeResultado == "000")
                            {
                                finalizado = true;

                                GetHistoricalConsumptionsResponseFaro history
                                    = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponseFaro>(json);

                                response.ResponseBody = history;
                            }
                            
                            // Code "009" is checked for every origin and returns at once, before
                            // the generic error path. Message holds the code, the body holds
                            // Body.DescripcionResultado as a string, and StatusCode is -100.
                            if (statusCodeResultado == "009")
                            {
                                response.Message = sobject["Body"]["CodigoResultado"].ToString();
                                response.ResponseBody = sobject["Body"]["DescripcionResultado"].ToString();
                                response.StatusCode = -100;
                                response.Success = false;
                                return response;
                            }

                            // Only a matched origin/code pair reaches this point with finalizado
                            // true; every other combination falls to
                            // PrepareErrorResponseConsumption.
                            if (finalizado)
                            {
                                // For "OH" the Faro model is deserialized again here, so
                                // ResponseBody for that origin holds
                                // GetHistoricalConsumptionsResponseFaro.
                                if (sistemaOrigen == "OH")
                                {
                                    response.ResponseBody
                                        = JsonConvert.DeserializeObject<GetHistoricalConsumptionsResponseFaro>(json);
                                }

                                // Message carries the HTTP status name (for 200 that is "OK"), not
                                // the business code.
                                response.Message = requestConsumptionRetrieve.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // The historical path uses PrepareErrorResponseConsumption, while
                                // the other methods with code checks use PrepareErrorResponse.
                                response = PrepareErrorResponseConsumption(response, sobject);
                            }
                        }
                        else if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The cached token for this service type is emptied, so the retry goes
                            // through CallToken without the rejected token.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // The flag is set before recursing, so a second 401 inside the retry
                            // skips this branch and becomes an HTTP error, as long as the flag is
                            // still true.
                            retryingAfterUnauthorized.Value = true;
                            // The retry sends the same JSON, with districtCode at its default, and
                            // its whole response replaces this one.
                            response = await CallServiceHistoricalConsumptions(jsonObjRequest);
                        }
                        else
                        {
                            // Covers every non-200 status, including a 401 that arrives while the
                            // retry flag is already set.
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                    }
                }
                else
                {
                    // Reached only when GetNetworkStatus reports false.
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Catches network, parsing and lookup failures alike, so callers get a
                // ServiceResponse instead of an exception.
                response = MasterBase.PrepareReponseException(response, e);
            }
            // Every path ends here except the early "009" return above.
            return response;
        }

        /// <summary>
        /// Success requires HTTP 200, districtCode exactly "CO" and a result code of "000", "E000"
        /// or "E001". For example, districtCode "PE" with code "000" still goes to
        /// PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> ConsumptionsDateRange(GetConsumptionDateRangeRequest request
                                                               , string districtCode)
        {
            // Returned unfilled if the token turns out empty.
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        PrepareClient(token);

                        // Here the request object itself is serialized; no origin system is read
                        // back from it.
                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent
                            = new StringContent(requestData, 
                                                Encoding.UTF8, "application/json");

                        // Same retrieve path as the historical call; the body decides the
                        // operation.
                        HttpResponseMessage requestConsumptionRetrieve
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                      , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                       , httpContent);


                        // Read before the status check so the 200 branch can parse it.
                        string json = await requestConsumptionRetrieve.Content.ReadAsStringAsync();

                        if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // A reply without Body.CodigoResultado throws at the next line and
                            // ends in the exception response.
                            JObject sobject = JObject.Parse(json);
                            string statusCodeResultado = sobject["Body"]["CodigoResultado"].ToString();
                            bool finalizado = false;

                            // Only the "CO" district has a success rule, so any other district
                            // yields an error response even when the HTTP call succeeded.
                            if (districtCode == "CO")
                            {
                                // "E000" and "E001" are accepted as success just like "000".
                                if (statusCodeResultado == "000"  ||
                                    statusCodeResultado == "E000" ||
                                    statusCodeResultado == "E001")
                                {
                                    finalizado = true;

                                    GetConsumptionDateRangeResponse history = JsonConvert
                                                                                 .DeserializeObject<GetConsumptionDateRangeResponse>(json);

                                    response.ResponseBody = history;
                                }
                            }

                            // Message is the HTTP status name, not the business code.
                            if (finalizado)
                            {
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                                response.Message = requestConsumptionRetrieve.StatusCode.ToString();
                            }
                            else
                            {
                                // This path uses PrepareErrorResponse rather than the
                                // consumption-specific helper used by the historical call.
                                response = PrepareErrorResponse(response, sobject);
                            }
                        }
                        else if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Unlike the historical call, a 401 only empties the cached token and
                            // returns an HTTP error without retrying.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                        else
                        {
                            // Every other non-200 status is turned into an HTTP error response.
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                    }
                }
                else
                {
                    // No network: no token is requested and nothing is sent.
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Exceptions from lookup, HTTP or JSON parsing all end here.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }

        
        /// <summary>
        /// Same flow and success rule as ConsumptionsDateRange: HTTP 200, district "CO" and code
        /// "000", "E000" or "E001". The body is deserialized as
        /// GetMinimumMaximumConsumptionResponse.
        /// </summary>
        public async Task<ServiceResponse> MinimumMaximumConsumption(GetMinimumMaximumConsumptionRequest request
                                                                    , string districtCode)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    // An empty token leaves the response returned as constructed.
                    if (string.IsNullOrEmpty(token) == false)
                    {
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent = new StringContent(requestData, Encoding.UTF8, "application/json");

                        // Posts to the shared retrieve path of this service's environment.
                        HttpResponseMessage requestConsumptionRetrieve
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService, ObjetctModelEnvironment.RETRIEVE_PATH), httpContent);


                        string json = await requestConsumptionRetrieve.Content.ReadAsStringAsync();

                        if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject sobject = JObject.Parse(json);
                            // A reply without Body.CodigoResultado throws here and is caught
                            // below.
                            string statusCodeResultado = sobject["Body"]["CodigoResultado"].ToString();
                            bool finalizado = false;

                            // Only "CO" can succeed; every other district falls to
                            // PrepareErrorResponse.
                            if (districtCode == "CO")
                            {
                                if (statusCodeResultado == "000" ||
                                    statusCodeResultado == "E000" ||
                                    statusCodeResultado == "E001")
                                {
                                    finalizado = true;

                                    GetMinimumMaximumConsumptionResponse history
                                        = JsonConvert.DeserializeObject<GetMinimumMaximumConsumptionResponse>(json);

                                    response.ResponseBody = history;
                                }
                            }

                            // Message holds the HTTP status name.
                            if (finalizado)
                            {
                                response.Message = requestConsumptionRetrieve.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                response = PrepareErrorResponse(response, sobject);
                            }
                        }
                        else if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Empties the cached token and returns an HTTP error, with no retry.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                        else
                        {
                            // Other non-200 statuses become an HTTP error response.
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Exceptions become an exception response instead of propagating.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }

        /// <summary>
        /// Success needs district "CO" and result code "ERR000". No other code counts, so "000"
        /// here goes to PrepareErrorResponse. The body is deserialized as
        /// GetMedidoInteligenteResponse.
        /// </summary>
        public async Task<ServiceResponse> MedidorInteligente(GetMedidorInteligenteRequest request
                                                            , string districtCode)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Runs before the POST so the request carries the token.
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent
                            = new StringContent(requestData, Encoding.UTF8, "application/json");

                        // Posts to the same retrieve path as every other operation in this class.
                        HttpResponseMessage requestConsumptionRetrieve
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                      , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                       , httpContent);

                        string json = await requestConsumptionRetrieve.Content.ReadAsStringAsync();

                        if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject sobject = JObject.Parse(json);
                            
                            // The code is read before the district check, so a reply missing it
                            // throws even for districts other than "CO".
                            string statusCodeResultado = sobject["Body"]["CodigoResultado"].ToString();
                            bool finalizado = false;

                            // Both conditions are tested in one expression; for example, district
                            // "CO" with code "000" leaves finalizado false.
                            if (districtCode == "CO" &&
                                statusCodeResultado == "ERR000")
                            {
                                finalizado = true;

                                GetMedidoInteligenteResponse history
                                    = JsonConvert.DeserializeObject<GetMedidoInteligenteResponse>(json);

                                response.ResponseBody = history;
                            }

                            // Only the "CO"/"ERR000" pair gets here as success.
                            if (finalizado)
                            {
                                response.Message = requestConsumptionRetrieve.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                response = PrepareErrorResponse(response, sobject);
                            }
                        }
                        else if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // On 401 the cached token is emptied and an HTTP error is returned; no
                            // retry.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                        else
                        {
                            // Other non-200 statuses become an HTTP error.
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // All thrown errors are folded into the response.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }


        /// <summary>
        /// Same success rule as ConsumptionsDateRange: HTTP 200, district "CO" and code "000",
        /// "E000" or "E001". The result is GetHourlyRangeConsumptionResponse.
        /// </summary>
        public async Task<ServiceResponse> HourlyRangeConsumptions(GetHourlyRangeConsumptionRequest request
                                                                 , string districtCode)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Must run before PostAsync so the request goes out with this token.
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent
                            = new StringContent(requestData,
                                                Encoding.UTF8, "application/json");

                        // Posts to the shared retrieve path; the serialized request tells the
                        // operations apart.
                        HttpResponseMessage requestConsumptionRetrieve
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                       , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                        , httpContent);


                        string json = await requestConsumptionRetrieve.Content.ReadAsStringAsync();

                        if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject sobject = JObject.Parse(json);
                            // A reply without Body.CodigoResultado throws and is caught below.
                            string statusCodeResultado = sobject["Body"]["CodigoResultado"].ToString();
                            bool finalizado = false;

                            // Any other district yields PrepareErrorResponse regardless of the
                            // code.
                            if (districtCode == "CO")
                            {
                                if (statusCodeResultado == "000" ||
                                    statusCodeResultado == "E000" ||
                                    statusCodeResultado == "E001")
                                {
                                    finalizado = true;

                                    GetHourlyRangeConsumptionResponse history
                                        = JsonConvert.DeserializeObject<GetHourlyRangeConsumptionResponse>(json);

                                    response.ResponseBody = history;
                                }
                            }

                            // Success sets Message to the HTTP status name.
                            if (finalizado)
                            {
                                response.Message = requestConsumptionRetrieve.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                response = PrepareErrorResponse(response, sobject);
                            }
                        }
                        else if (requestConsumptionRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Empties the cached token and returns an HTTP error, with no retry.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                        else
                        {
                            // Other non-200 statuses become an HTTP error.
                            response = PrepareHttpError(response, requestConsumptionRetrieve);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Exceptions become an exception response.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }

        /// <summary>
        /// Smart-meter monthly series. Unlike the methods above, it takes no district and does not
        /// check Body.CodigoResultado, so any HTTP 200 reply counts as success once it
        /// deserializes.
        /// </summary>
        public async Task<ServiceResponse> MonthlyConsumption(GetMonthlyConsumptionsRequest request)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Runs before the POST so the request carries the token.
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent = new StringContent(requestData, Encoding.UTF8, "application/json");

                        // Posts to the same retrieve path as the other operations.
                        HttpResponseMessage requestCall
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                       , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                       , httpContent);


                        string json = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // The whole body is deserialized directly; a 200 carrying a business
                            // error code is still reported as success.
                            GetMonthlyConsumptionsResponse series
                                = JsonConvert.DeserializeObject<GetMonthlyConsumptionsResponse>(json);

                            response.Message = requestCall.StatusCode.ToString();
                            response.ResponseBody = series;
                            response.StatusCode = ResponseStatusCode.OK;
                            response.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Only the cached token is cleared here, with no retry, so the caller
                            // gets an HTTP error response and the next call fetches a token again.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestCall);
                        }
                        else
                        {
                            // Every non-200, non-401 status becomes an HTTP error.
                            response = PrepareHttpError(response, requestCall);
                        }
                    }
                }
                else
                {
                    // No network: nothing is sent.
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Deserialization and network exceptions both end here.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }

        /// <summary>
        /// Weekly smart-meter series with the same flow as MonthlyConsumption: any HTTP 200 is
        /// success, with no result-code check.
        /// </summary>
        public async Task<ServiceResponse> WeeklyConsumption(GetWeeklyConsumptionsRequest request)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Prepares the client with the token before posting.
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent = new StringContent(requestData, Encoding.UTF8, "application/json");

                        // Same retrieve path; the request body selects the weekly query.
                        HttpResponseMessage requestCall
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                       , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                       , httpContent);


                        string json = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // Deserialized without inspecting Body.CodigoResultado.
                            GetWeeklyConsumptionsResponse series
                                = JsonConvert.DeserializeObject<GetWeeklyConsumptionsResponse>(json);

                            response.Message = requestCall.StatusCode.ToString();
                            response.ResponseBody = series;
                            response.StatusCode = ResponseStatusCode.OK;
                            response.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The cached token is cleared without retrying; an HTTP error response
                            // is returned.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestCall);
                        }
                        else
                        {
                            // Other non-200 statuses become an HTTP error.
                            response = PrepareHttpError(response, requestCall);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Exceptions are converted into the response.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }

        /// <summary>
        /// Hourly smart-meter series with the same flow as MonthlyConsumption: any HTTP 200 is
        /// success, with no result-code check.
        /// </summary>
        public async Task<ServiceResponse> HourlyConsumption(GetHourlyConsumptionRequest request)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Prepares the client with the token before posting.
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent = new StringContent(requestData, Encoding.UTF8, "application/json");

                        // Same retrieve path as every other operation.
                        HttpResponseMessage requestCall
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                       , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                       , httpContent);


                        string json = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // The reply is deserialized as-is; no business code is checked.
                            GetHourlyConsumptionsResponse series
                                = JsonConvert.DeserializeObject<GetHourlyConsumptionsResponse>(json);

                            response.Message = requestCall.StatusCode.ToString();
                            response.ResponseBody = series;
                            response.StatusCode = ResponseStatusCode.OK;
                            response.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The cached token is cleared without retrying; an HTTP error response
                            // is returned.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestCall);

                        }
                        else
                        {
                            // Other non-200 statuses become an HTTP error.
                            response = PrepareHttpError(response, requestCall);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Exceptions are converted into the response.
                response = MasterBase.PrepareReponseException(response, e);
            }
            return response;
        }

        /// <summary>
        /// Goal consumption query with the same flow as MonthlyConsumption: any HTTP 200 is
        /// success, deserialized as GetGoalConsumptionsResponse.
        /// </summary>
        public async Task<ServiceResponse> GoalConsumption(GetGoalConsumptionsRequest request)
        {
            ServiceResponse response = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment currentEnvironmentService = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(currentEnvironmentService);

                    if (string.IsNullOrEmpty(token) == false)
                    {
                        // Prepares the client with the token before posting.
                        PrepareClient(token);

                        string requestData = JsonConvert.SerializeObject(request);
                        StringContent httpContent = new StringContent(requestData, Encoding.UTF8, "application/json");

                        // Same retrieve path; the body selects the goal query.
                        HttpResponseMessage requestCall
                            = await HttpClient.PostAsync(getURLServices(currentEnvironmentService
                                                                       , ObjetctModelEnvironment.RETRIEVE_PATH)
                                                       , httpContent);


                        string json = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // Deserialized without any result-code check.
                            GetGoalConsumptionsResponse series
                                = JsonConvert.DeserializeObject<GetGoalConsumptionsResponse>(json);

                            response.Message = requestCall.StatusCode.ToString();
                            response.ResponseBody = series;
                            response.StatusCode = ResponseStatusCode.OK;
                            response.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The cached token is cleared without retrying; an HTTP error response
                            // is returned.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            response = PrepareHttpError(response, requestCall);

                        }
                        else
                        {
                            // Other non-200 statuses become an HTTP error.
                            response = PrepareHttpError(response, requestCall);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception e)
            {
                // Exceptions are converted into the response.
                response = MasterBase.PrepareReponseException(response, e);
            }
            // An empty token also reaches here, with the response still as constructed.
            return response;
        }
        #endregion

        #endregion
    }
}
