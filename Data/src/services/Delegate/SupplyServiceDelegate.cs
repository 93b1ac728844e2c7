/*
 * Sends supply-related requests as JSON POSTs to the endpoint configured for this delegate's type
 * and turns each reply into a ServiceResponse. The requests cover create, retrieve, detail, info,
 * general data, credit card, delete and owner change. Each operation follows one pipeline: check
 * the network, resolve the ModelEnvironment, get a token from CallToken, pass it to PrepareClient,
 * post the serialized request to a create, retrieve, update or delete path, then read
 * Body.CodigoResultado from the reply to choose a typed success body or one of the Prepare* error
 * builders. A first 401 clears the cached token for this type, sets the shared
 * retryingAfterUnauthorized flag and repeats the call once; a second 401 sees the flag and is
 * reported as an HTTP error. Exceptions raised inside each operation's try block go to
 * PrepareReponseException instead of propagating.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Supply.Create;
using Data.models.Request.Supply.Delete;
using Data.models.Request.Supply.Retrieve;
using Data.models.Request.Supply.Update;
using Data.models.Response.Supply.Create;
using Data.models.Response.Supply.Retrive;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Data.models.Request.CreditCard;
using Data.models.Response.CreditCard;
using Data.models.Response.Supply.Retrive.SupplyGeneralDataPE.Response;
using Data.models.Response.Case.Retrieve;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Data.models.Response.Supply.Update;
using Data.models.Response.Supply.Delete;

namespace Data.services.Delegate
{
    /// <summary>
    /// Derives from ServiceBase&lt;SupplyServiceDelegate&gt;. Every method keys the environment
    /// lookup and the token cache on Instance.GetType(), so both are tied to the runtime type of
    /// Instance rather than to a literal type name.
    /// </summary>
    public sealed class SupplyServiceDelegate : ServiceBase<SupplyServiceDelegate>
    {

        /// <summary>
        /// Private, so code outside this class cannot create instances with new. The class is also
        /// sealed, so no subclass can add a public constructor.
        /// </summary>
        private SupplyServiceDelegate()
        {
        }

        /// <summary>
        /// Posts an AddSupplyRequest to the create path. On HTTP 200, a CodigoResultado of "0"
        /// yields an AddSupplyResponse with Success true. The codes "31", "04" and "22" each go to
        /// their own Prepare* builder, and any other code goes to PrepareErrorResponse. Codes are
        /// compared as text: a reply carrying the JSON number 4 instead of the string "04" becomes
        /// "4" after ToString and lands in the generic branch.
        /// </summary>
        public async Task<ServiceResponse> AddSupply(AddSupplyRequest request)
        {
            // Starts as a fresh default response. The branches below either fill its fields or
            // replace it with the object returned by a Prepare* helper.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                // When offline, no lookup, token call or request is attempted, and
                // PrepareNoInternetResponse builds the result in the else branch.
                if (GetNetworkStatus())
                {
                    // Two-step lookup. TYPE_SERVICE maps this delegate's runtime type to a service
                    // key, and SERVICE_URL maps that key to the ModelEnvironment whose paths
                    // getURLServices combines below. If either lookup throws, the catch block
                    // turns the exception into the returned response.
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    // CallToken receives the same environment that is used to build the URL. On
                    // the 401 retry it is called again, after this type's cached entry has been
                    // blanked.
                    string token = await CallToken(environment);
                    // A null or empty token skips the whole exchange. There is no else branch, so
                    // the default ServiceResponse created above is returned unchanged.
                    if (!string.IsNullOrEmpty(token))
                    {
                        // The token goes to PrepareClient before HttpClient is used. The retry
                        // path repeats this step with whatever CallToken returns once the cache
                        // entry has been cleared.
                        PrepareClient(token);
                        // Serialized with Newtonsoft's default settings. The JSON property names
                        // come from the request model's declarations and any attributes on them.
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        // The body is sent as UTF-8 with media type application/json, which
                        // StringContent places in the Content-Type header.
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");


                        // CREATE_PATH is used only by the two AddSupply overloads. The full URL
                        // comes from getURLServices, applied to the resolved environment.
                        HttpResponseMessage requestSupplyCreate = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.CREATE_PATH), content);

                        // The body is read before the status is checked, so it is consumed for
                        // every status code. Only the 200 branch parses it; the other branches
                        // work from the HttpResponseMessage itself.
                        var transaction = await requestSupplyCreate.Content.ReadAsStringAsync();
                        // Only exactly 200 counts as delivered. Other 2xx codes, such as 201 or
                        // 204, fall to the final else and go through PrepareHttpError.
                        if (requestSupplyCreate.StatusCode == HttpStatusCode.OK)
                        {
                            // Parsed once as a JObject so the result code can be read before a
                            // typed model is chosen. Text that is not valid JSON throws here and
                            // is handled by the catch.
                            var dtoResponse = JObject.Parse(transaction);
                            // If Body is absent, the second indexer is applied to null and throws.
                            // If CodigoResultado is absent, ToString is called on null. Both are
                            // caught below. For a JSON number 0 ToString gives "0"; for the JSON
                            // string "04" it gives "04".
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                // The same text is deserialized a second time into the typed
                                // AddSupplyResponse, so the typed model and the JObject above
                                // describe one reply.
                                AddSupplyResponse responseSupplyCreate = JsonConvert.DeserializeObject<AddSupplyResponse>(transaction);
                                // Message holds the HTTP status name, here "OK" from
                                // HttpStatusCode.OK.ToString(), not any text from the body.
                                serviceResponse.Message = requestSupplyCreate.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupplyCreate;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (codigoResultado == "31")
                            {
                                // The codes "31", "04" and "22" each route to a dedicated builder
                                // that receives both the current response and the parsed JObject;
                                // its return value replaces serviceResponse. Matching is exact
                                // string equality, so "031" or "4" would not reach these branches.
                                serviceResponse = PrepareErrorExistingSupplyResponse(serviceResponse, dtoResponse);
                            }
                            else if (codigoResultado == "04")
                            {
                                serviceResponse = PrepareErrorNumberSupplyResponse(serviceResponse, dtoResponse);
                            }
                            else if (codigoResultado == "22")
                            {
                                serviceResponse = PrepareErrorTicketResponse(serviceResponse, dtoResponse);
                            }
                            else
                            {
                                // Every other code, an empty string included, goes to the generic
                                // PrepareErrorResponse with the parsed reply.
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyCreate.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // A 401 on the first attempt blanks this type's entry in
                            // ServiceDataManager.tokensServices, so the rejected token is no
                            // longer stored there when the call is repeated.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // The flag must be set before recursing. Inside the recursive call, a
                            // second 401 finds the flag true and falls through to PrepareHttpError
                            // instead of recursing again.
                            retryingAfterUnauthorized.Value = true;
                            // The recursive call repeats every step, including the network check
                            // and serialization of the same request object, and its result
                            // replaces this one.
                            serviceResponse = await AddSupply(request);
                        }
                        else
                        {
                            // Any non-200 status other than a first 401 is handed to
                            // PrepareHttpError together with the raw HttpResponseMessage. Examples
                            // are 404, 500, or a 401 during the retry.
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyCreate);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                // Failures from the environment lookups, token retrieval, the HTTP call, JSON
                // parsing or null dereferences all arrive here. They are turned into a response by
                // PrepareReponseException instead of propagating.
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Same pipeline and code mapping as the AddSupply overload above; only the serialized
        /// request model differs, and the reply is still read as AddSupplyResponse. Because request
        /// is typed AddSupplyRequestCL, the 401 retry resolves to this same overload.
        /// </summary>
        public async Task<ServiceResponse> AddSupply(AddSupplyRequestCL request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");


                        HttpResponseMessage requestSupplyCreate = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.CREATE_PATH), content);

                        var transaction = await requestSupplyCreate.Content.ReadAsStringAsync();

                        if (requestSupplyCreate.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                AddSupplyResponse responseSupplyCreate = JsonConvert.DeserializeObject<AddSupplyResponse>(transaction);
                                serviceResponse.Message = requestSupplyCreate.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupplyCreate;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (codigoResultado == "31")
                            {
                                serviceResponse = PrepareErrorExistingSupplyResponse(serviceResponse, dtoResponse);
                            }
                            else if (codigoResultado == "04")
                            {
                                serviceResponse = PrepareErrorNumberSupplyResponse(serviceResponse, dtoResponse);
                            }
                            else if (codigoResultado == "22")
                            {
                                serviceResponse = PrepareErrorTicketResponse(serviceResponse, dtoResponse);
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyCreate.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await AddSupply(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyCreate);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Posts a SuppliesRequest to the retrieve path. A CodigoResultado of "0" produces a
        /// SuppliesResponse with Success true and Message "OK". districtCode defaults to
        /// "UNDEFINED" and is only ever compared with "CEARA".
        /// </summary>
        public async Task<ServiceResponse> GetSupply(SuppliesRequest request, string districtCode = "UNDEFINED")
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (districtCode == "CEARA")
                            {
                                if (codigoResultado == "0")
                                {
                                    SuppliesResponse responseSupplyCreate = JsonConvert.DeserializeObject<SuppliesResponse>(transaction);
                                    serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                    serviceResponse.ResponseBody = responseSupplyCreate;
                                    serviceResponse.StatusCode = ResponseStatusCode.OK;
                                    serviceResponse.Success = true;
                                }
                            }
                            else if (codigoResultado == "0")
                            {
                                // For any district other than "CEARA", code "0" deserializes the
                                // reply into SuppliesResponse.
                                SuppliesResponse responseSupplyCreate = JsonConvert.DeserializeObject<SuppliesResponse>(transaction);
                                serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupplyCreate;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // For districts other than "CEARA", non-zero codes go to
                                // PrepareErrorResponse with the parsed reply.
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetSupply(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Posts a SupplyDetailRequest to the retrieve path. Acceptance is decided by rules keyed
        /// on request.Header.SistemaOrigen. Unlike the other methods, it stores a numeric
        /// StatusCode and a Success value chosen by those rules. Example: origin "CH" with code "8"
        /// is accepted with StatusCode 8 and Success false. An origin no branch names is rejected,
        /// unless districtCode is "CEARA" and the code is "0".
        /// </summary>
        public async Task<ServiceResponse> GetDetailSuppy(SupplyDetailRequest request, string districtCode = "UNDEFINED")
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            // Deserialized before any origin check because the "CELG" rule reads
                            // Body.EstadoSuministro from this typed model rather than from the
                            // JObject.
                            SupplyDetailResponse responseSupplyCreate = JsonConvert.DeserializeObject<SupplyDetailResponse>(transaction);

                            // These defaults apply unless a branch changes them. Accepted replies
                            // from "CH" with "0", "EDEL" with "100", and "COD" or "AMP" with "0"
                            // therefore carry StatusCode 0 and Success true.
                            bool isResponseOk = false;
                            bool finalCommand = true;
                            int finalCommandID = 0;

                            // The origin checks are separate ifs, but SistemaOrigen can equal only
                            // one literal, so at most one origin block runs. For "CH", "0" is
                            // accepted with the defaults. "8" is also accepted, but with ID 8 and
                            // finalCommand false, so the caller gets Success false together with
                            // the deserialized detail body.
                            if (request.Header.SistemaOrigen == "CH")
                            {
                                if (codigoResultado == "0")
                                {
                                    isResponseOk = true;
                                }

                                if (codigoResultado == "8")
                                {
                                    isResponseOk = true;
                                    finalCommandID = 8;
                                    finalCommand = false;
                                }
                            }

                            // "EDEL" accepts only "100", so a "0" from this origin is rejected
                            // unless the "CEARA" override below accepts it.
                            if (request.Header.SistemaOrigen == "EDEL")
                            {
                                if (codigoResultado == "100")
                                {
                                    isResponseOk = true;
                                }
                            }

                            // "COD" here, like "AMP" below, accepts only "0" and keeps the default
                            // ID 0 and Success true.
                            if (request.Header.SistemaOrigen == "COD")
                            {
                                if (codigoResultado == "0")
                                {
                                    isResponseOk = true;
                                }
                            }

                            // "CELG" ignores CodigoResultado; any non-null EstadoSuministro is
                            // accepted. Exactly "SEM FORNECIMENTO" gives ID 0, and any other value
                            // gives ID 1, with Success true in both cases. A null state leaves the
                            // reply rejected.
                            if (request.Header.SistemaOrigen == "CELG")
                            {
                                if (responseSupplyCreate.Body.EstadoSuministro != null)
                                {
                                    isResponseOk = true;

                                    if (responseSupplyCreate.Body.EstadoSuministro == "SEM FORNECIMENTO")
                                    {
                                        finalCommandID = 0;
                                        finalCommand = true;
                                    }
                                    else
                                    {
                                        finalCommandID = 1;
                                        finalCommand = true;
                                    }
                                }
                            }

                            if (request.Header.SistemaOrigen == "AMP")
                            {
                                if (codigoResultado == "0")
                                {
                                    isResponseOk = true;
                                }
                            }

                            // Runs last and overwrites isResponseOk for every origin, without
                            // resetting finalCommandID or finalCommand. Example: "CH" with "8" is
                            // rejected here. An unknown origin with "0" is accepted with ID 0 and
                            // Success true. "CELG" with "0" and state "X" keeps ID 1.
                            if (districtCode == "CEARA")
                            {
                                isResponseOk = codigoResultado == "0";
                            }

                            if (isResponseOk)
                            {
                                SupplyDetailResponse responseSupply = JsonConvert.DeserializeObject<SupplyDetailResponse>(transaction);
                                serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupply;
                                // StatusCode receives the origin-chosen ID, so an accepted reply
                                // carries 0, 1 or 8 depending on the branches above.
                                serviceResponse.StatusCode = finalCommandID;
                                serviceResponse.Success = finalCommand;
                            }
                            else
                            {
                                // Rejected replies go to PrepareErrorResponse with the parsed
                                // JObject. This includes an origin none of the branches name and a
                                // "CELG" reply without EstadoSuministro.
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetDetailSuppy(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Same pipeline on the retrieve path with a single rule. Code "0" gives a
        /// SupplyInfoResponse with Success true; anything else goes to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> GetSupplyInfo(SupplyInfoRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                SupplyInfoResponse responseSupply = JsonConvert.DeserializeObject<SupplyInfoResponse>(transaction);
                                serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupply;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetSupplyInfo(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Serializes the typed request up front so CallServiceGetGeneralData can work from a plain
        /// JSON string. That method re-reads Header.SistemaOrigen and Header.CodSistema from this
        /// text, so the model must serialize a Header object carrying those properties. This
        /// serialization runs outside any try block, so a failure here reaches the caller as an
        /// exception.
        /// </summary>
        public async Task<ServiceResponse> GetGeneralData(SupplyGeneralDataRequest request, string districtCode = "UNDEFINED")
        {
            string jsonObjRequest = JsonConvert.SerializeObject(request);
            ServiceResponse serviceGetGeneralData = await CallServiceGetGeneralData(jsonObjRequest, districtCode);
            return serviceGetGeneralData;
        }

        /// <summary>
        /// Both overloads funnel into one method. The response model chosen there depends on the
        /// JSON content and districtCode, not on which overload was called.
        /// </summary>
        public async Task<ServiceResponse> GetGeneralData(SupplyGeneralDataRequestFaro request, string districtCode = "UNDEFINED")
        {
            string jsonObjRequest = JsonConvert.SerializeObject(request);
            ServiceResponse serviceGetGeneralData = await CallServiceGetGeneralData(jsonObjRequest, districtCode);
            return serviceGetGeneralData;
        }

        /// <summary>
        /// Posts a pre-serialized request to the retrieve path. It picks one of several response
        /// models from the request's SistemaOrigen and CodSistema, districtCode, and the reply's
        /// CodigoResultado. Being public, it accepts any JSON string. The same string and
        /// districtCode are reused on the 401 retry, so routing on the second attempt is unchanged.
        /// </summary>
        public async Task<ServiceResponse> CallServiceGetGeneralData(string jsonObjRequest, string districtCode)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");


                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The request JSON is parsed back only after a 200 to read the routing
                            // fields. A missing Header makes the next indexer run on null and
                            // throw, which is caught below. A missing SistemaOrigen or CodSistema
                            // becomes an empty string via Convert.ToString and matches no origin
                            // branch.
                            var dtoObjRequest = JObject.Parse(jsonObjRequest);
                            string sistemaOrigen = Convert.ToString(dtoObjRequest["Header"]["SistemaOrigen"]);
                            string codSistema = Convert.ToString(dtoObjRequest["Header"]["CodSistema"]);
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            // isSucess and ResponseBody are set together in each accepting branch.
                            // Later branches can overwrite both, so the last matching branch
                            // decides the model.
                            bool isSucess = false;

                            // For "COD", code "0" or "000" together with CodSistema "COLFIC"
                            // yields SupplyGeneralDataResponseFaro. Otherwise only "0" is
                            // accepted, yielding SupplyGeneralDataResponse. Example: "COD" with
                            // "000" and CodSistema "X" is not accepted here.
                            if (sistemaOrigen == "COD")
                            {
                                if ((codigoResultado == "0" || codigoResultado == "000") && codSistema == "COLFIC")
                                {
                                    isSucess = true;
                                    serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponseFaro>(transaction);
                                }
                                else if (codigoResultado == "0")
                                {
                                    isSucess = true;
                                    serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponse>(transaction);
                                }
                            }

                            // "CELG" accepts only "SUC001", read into
                            // SupplyGeneralDataResponseBRGoias. This check runs for every
                            // districtCode.
                            if (sistemaOrigen == "CELG")
                            {
                                if (codigoResultado == "SUC001")
                                {
                                    isSucess = true;
                                    serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponseBRGoias>(transaction);
                                }
                            }

                            // For "CEARA", any origin with "000" is accepted, and the body becomes
                            // SupplyGeneralDataResponseBR_CEARA, replacing any body set earlier.
                            // Example: "COD" with "COLFIC" and "000" first stores the Faro model,
                            // then this branch overwrites it. The "EDEL", "OH" and "APP" checks
                            // run only outside "CEARA".
                            if (districtCode == "CEARA")
                            {
                                if (codigoResultado == "000")
                                {
                                    isSucess = true;
                                    serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponseBR_CEARA>(transaction);
                                }
                            }
                            else
                            {
                                // "EDEL" accepts "100" into SupplyGeneralDataResponsePE. "OH" and
                                // "APP" both accept "000" and share
                                // SupplyGeneralDataResponseBR_RIO.
                                if (sistemaOrigen == "EDEL")
                                {
                                    if (codigoResultado == "100")
                                    {
                                        isSucess = true;
                                        serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponsePE>(transaction);
                                    }
                                }

                                if (sistemaOrigen == "OH")
                                {
                                    if (codigoResultado == "000")
                                    {
                                        isSucess = true;
                                        serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponseBR_RIO>(transaction);
                                    }
                                }

                                if (sistemaOrigen == "APP")
                                {
                                    if (codigoResultado == "000")
                                    {
                                        isSucess = true;
                                        serviceResponse.ResponseBody = JsonConvert.DeserializeObject<SupplyGeneralDataResponseBR_RIO>(transaction);
                                    }
                                }
                            }

                            // Message and StatusCode are set only on acceptance. ResponseBody was
                            // already filled by the matching branch.
                            if (isSucess)
                            {
                                serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = isSucess;
                            }
                            else
                            {
                                // Reached when no branch accepted, for example an unknown origin,
                                // or "COD" with "000" and a CodSistema other than "COLFIC".
                                // PrepareErrorResponse then builds the result from the parsed
                                // reply.
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }

                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await CallServiceGetGeneralData(jsonObjRequest, districtCode);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Posts a DetailCreditCardRequest to the retrieve path. "0" yields a
        /// DetailCreditCardResponse and anything else goes to PrepareErrorResponse. Network, token,
        /// 401-retry and exception handling match the rest of the class.
        /// </summary>
        public async Task<ServiceResponse> GetCreditCard(DetailCreditCardRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");


                        HttpResponseMessage requestSubcribDigitalInvoiceRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var transaction = await requestSubcribDigitalInvoiceRetrieve.Content.ReadAsStringAsync();
                        if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                DetailCreditCardResponse responseSupply = JsonConvert.DeserializeObject<DetailCreditCardResponse>(transaction);
                                serviceResponse.Message = requestSubcribDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupply;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetCreditCard(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSubcribDigitalInvoiceRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Posts a RemoveSupplyRequest and treats only "0" as success, producing a
        /// RemoveSupplyResponse. Other codes go to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> DeleteSupply(RemoveSupplyRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // DELETE_PATH is used only by this method. The HTTP verb stays POST, so
                        // the path alone selects the delete operation.
                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.DELETE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                RemoveSupplyResponse responseSupplyCreate = JsonConvert.DeserializeObject<RemoveSupplyResponse>(transaction);
                                serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupplyCreate;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await DeleteSupply(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Overload of GetSupply chosen by the SupplyCaseRequest parameter type, with no
        /// districtCode. Code "0" must also come with a Body.EstadoTicket property before the reply
        /// is deserialized as CaseSearchToDetailResponse.
        /// </summary>
        public async Task<ServiceResponse> GetSupply(SupplyCaseRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);
                        Console.WriteLine("request " + JsonConvert.SerializeObject(request));

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            // The JObject indexer returns C# null only when EstadoTicket is
                            // absent. A property present with a JSON null value is a JValue, not
                            // null, so it passes the check below and the reply is deserialized.
                            JToken estadoTicket = dtoResponse["Body"]["EstadoTicket"];
                            if (codigoResultado == "0")
                            {
                                if (estadoTicket != null)
                                {
                                    CaseSearchToDetailResponse responseSupplyCreate = JsonConvert.DeserializeObject<CaseSearchToDetailResponse>(transaction);
                                    serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                    serviceResponse.ResponseBody = responseSupplyCreate;
                                    serviceResponse.StatusCode = ResponseStatusCode.OK;
                                    serviceResponse.Success = true;
                                }
                                else
                                {
                                    // When EstadoTicket is absent, StatusCode and Success are set
                                    // directly here, without a body or Message, rather than
                                    // through PrepareErrorResponse.
                                    serviceResponse.StatusCode = ResponseStatusCode.OK;
                                    serviceResponse.Success = false;
                                }
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetSupply(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Posts a ChangeSupplyOwnerRequest and accepts only "0", producing a
        /// ChangeSupplyOwnerResponse. Other codes go to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> ChangeSupplyOwner(ChangeSupplyOwnerRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment environment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(environment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);

                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // UPDATE_PATH is used only by this method; like every other call here it
                        // is sent as a POST.
                        HttpResponseMessage requestSupplyRetrieve = await HttpClient.PostAsync(getURLServices(environment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        var transaction = await requestSupplyRetrieve.Content.ReadAsStringAsync();
                        if (requestSupplyRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var dtoResponse = JObject.Parse(transaction);
                            string codigoResultado = dtoResponse["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                ChangeSupplyOwnerResponse responseSupplyCreate = JsonConvert.DeserializeObject<ChangeSupplyOwnerResponse>(transaction);
                                serviceResponse.Message = requestSupplyRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSupplyCreate;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, dtoResponse);
                            }
                        }
                        else if (requestSupplyRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await ChangeSupplyOwner(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestSupplyRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }
            return serviceResponse;
        }

    }
}
