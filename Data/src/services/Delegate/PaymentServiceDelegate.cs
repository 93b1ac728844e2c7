/*
 * Sends payment requests for one service type through a single shared delegate and reports each
 * outcome as a ServiceResponse. Each network method checks connectivity, resolves this type's
 * environment from ServicesConstants and gets a token through CallToken. It then prepares the
 * inherited HttpClient with that token and posts JSON to either the retrieve or the create path.
 * An OK HTTP status is not enough for success: each method reads a result code from the reply body
 * and compares it with its own list of accepted codes, and some of those lists depend on the
 * Header.SistemaOrigen value in the request. On a first 401, a method empties this type's entry in
 * ServiceDataManager.tokensServices, sets retryingAfterUnauthorized and calls itself once more. No
 * network and exceptions raised inside each try block also come back as a ServiceResponse.
 */
using Data.models.Environment;
using Data.models.Request.Debt.Create;
using Data.models.Request.Payment.Create;
using Data.models.Request.Payment.Retrieve;
using Data.models.Response.Payment.Create;
using Data.models.Response.Payment.Retrieve;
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
    /// Derives from ServiceBase with itself as the type argument, and uses the inherited Instance,
    /// HttpClient and helper methods without qualification. Instance.GetType() is the one key used
    /// both for the endpoint lookup and for the token cache entry cleared on a 401, so every method
    /// here works against the same environment and the same token slot.
    /// </summary>
    public sealed class PaymentServiceDelegate : ServiceBase<PaymentServiceDelegate>
    {
        /// <summary>
        /// The private constructor leaves the ServiceBase singleton Instance as the only way to get
        /// this class.
        /// </summary>
        private PaymentServiceDelegate()
        {
        }

        /// <summary>
        /// Serializes the request and delegates to CallServiceSetDebtPaymentDocument, which holds
        /// the network, token and retry logic.
        /// </summary>
        public async Task<ServiceResponse> SetDebtECPaymentDocument(SetDeudaECPaymentDocumentRequest objRequest)
        {
            // Default serializer settings write null properties as JSON nulls, unlike
            // CreatePaymentReceipt, CreateNewPaymentDate and CreateAts, which drop them. This line
            // sits outside any try block, so a serialization exception reaches the caller instead
            // of becoming an exception response.
            string serialized = JsonConvert.SerializeObject(objRequest);
            return await CallServiceSetDebtPaymentDocument(serialized);
        }

        /// <summary>
        /// Fetches a payment profile from the retrieve path. Unlike the other retrieve calls, it
        /// deserializes the whole reply into GetPaymentProfileResponse and checks Body.Result
        /// instead of parsing Body.CodigoResultado from a JObject. A non-"000" result is reported
        /// through PrepareHttpError with the HTTP message, not through PrepareErrorResponse with
        /// the parsed body.
        /// </summary>
        public async Task<ServiceResponse> GetPaymentProfile(GetPaymentProfileRequest request)
        {
            // Each branch either fills this instance or replaces it with the object a helper
            // returns; the value returned at the end is whatever the last assignment left in this
            // local.
            ServiceResponse response = new ServiceResponse();
            try
            {
                // GetNetworkStatus gates the whole call; when it reports false, no environment
                // lookup, token request or post happens.
                if (GetNetworkStatus())
                {
                    // The endpoint is chosen by looking up this singleton's runtime type; a type
                    // that is not registered in TYPE_SERVICE throws, and the catch below turns
                    // that into an exception response.
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    // When no token can be obtained, none of the branches below run and the caller
                    // gets the freshly constructed ServiceResponse with its default values.
                    if (!string.IsNullOrEmpty(token))
                    {
                        // PrepareClient receives the token right before each post, so the shared
                        // HttpClient is set up from the token this call just obtained, including
                        // the new one fetched during a 401 retry.
                        PrepareClient(token);
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        // getURLServices combines the resolved environment with the RETRIEVE_PATH
                        // key; this read-style call still uses POST with a JSON body.
                        var requestPaymentRetrieve = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        // The body is read before the status is checked, so it is available to the
                        // OK branch; the non-OK branches pass on only the HttpResponseMessage.
                        var jsonResponse = await requestPaymentRetrieve.Content.ReadAsStringAsync();
                        if (requestPaymentRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // If the text is not valid JSON, the deserializer throws, and the
                            // catch below turns that into an exception response.
                            GetPaymentProfileResponse objResponse = JsonConvert.DeserializeObject<GetPaymentProfileResponse>(jsonResponse);
                            // Only "000" counts as success here; any other result code, including
                            // "0", goes through PrepareHttpError even though the HTTP status was
                            // OK.
                            if (objResponse.Body.Result == "000")
                            {
                                // The same text is deserialized a second time into a new object,
                                // and that object becomes ResponseBody; objResponse serves only
                                // for the result check.
                                GetPaymentProfileResponse responseObject = JsonConvert.DeserializeObject<GetPaymentProfileResponse>(jsonResponse);
                                // Message holds the HTTP status name, "OK" here, not the service's
                                // result code.
                                response.Message = requestPaymentRetrieve.StatusCode.ToString();
                                response.ResponseBody = responseObject;
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // The error is built from the HttpResponseMessage, whose status
                                // here is 200, rather than from the parsed body, so the service's
                                // own result text is not handed to the helper.
                                response = PrepareHttpError(response, requestPaymentRetrieve);
                            }
                        }
                        else if (requestPaymentRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // A 401 clears the cached token for this service type so the recursive
                            // call asks CallToken for a fresh one. The retry happens once; a second
                            // 401 goes to the HTTP error response.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call's result replaces this response wholesale. That call
                            // repeats the network check, the environment lookup and the token
                            // request before posting the same request object again.
                            response = await GetPaymentProfile(request);
                        }
                        else
                        {
                            response = PrepareHttpError(response, requestPaymentRetrieve);
                        }
                    }
                }
                else
                {
                    // This older helper form returns the response to use; CreateNewPaymentDate and
                    // the methods after it call a ref overload instead.
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, the token call, the post, the read or the parsing
                // ends here, and the helper's result replaces whatever response had been partly
                // filled.
                response = MasterBase.PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Both overloads send their request to the same retrieve call; only the request shape
        /// differs.
        /// </summary>
        public async Task<ServiceResponse> GetHistoricalPayment(GetHistoricalPaymentsRequest request)
        {
            // Serializing here lets CallServiceGetHistoricalPayment read Header.SistemaOrigen back
            // out of the exact text that was sent.
            string serialized = JsonConvert.SerializeObject(request);
            return await CallServiceGetHistoricalPayment(serialized);
        }

        public async Task<ServiceResponse> GetHistoricalPayment(GetHistoricalPaymentsRequestFaro request)
        {
            // Default settings again, so null properties of the Faro request are sent as JSON
            // nulls, unlike CreatePaymentReceipt, which also takes a Faro request but ignores
            // nulls.
            string serialized = JsonConvert.SerializeObject(request);
            return await CallServiceGetHistoricalPayment(serialized);
        }

        /// <summary>
        /// Posts an already serialized debt payment document to the create path. The raw JSON
        /// string is kept so that a retry after a 401 resends exactly the same payload.
        /// </summary>
        public async Task<ServiceResponse> CallServiceSetDebtPaymentDocument(string jsonObjRequest)
        {
            // Follows the same network, token and post sequence as GetPaymentProfile but on
            // CREATE_PATH. The reply is parsed as a JObject so that the result code is read before
            // the response model is chosen.
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // The environment is resolved again on every call, including the recursive
                    // retry, so it always follows the singleton's runtime type.
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // The caller's string is sent unchanged, so the serializer settings used
                        // by the caller decide which properties appear.
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        var requestSetDebtPaymentDocument = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        var jsonResponse = await requestSetDebtPaymentDocument.Content.ReadAsStringAsync();
                        if (requestSetDebtPaymentDocument.StatusCode == HttpStatusCode.OK)
                        {
                            // JObject.Parse throws on text that is not a JSON object, for example
                            // an empty body, and the catch below handles that.
                            JObject body = JObject.Parse(jsonResponse);
                            // Indexing "Body" and "CodigoResultado" throws if either is missing;
                            // the outer catch then turns that into an exception response.
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();
                            // The flag starts false, so any code other than "100" and "009"
                            // reaches PrepareErrorResponse with the parsed body.
                            var Success = false;
                            // Only "100" is success for this call. Code "009" is handled
                            // separately below and returns immediately with StatusCode -100.
                            if (cdgResult == "100")
                            {
                                Success = true;
                                // ResponseBody is set here, before the flag is read; Message,
                                // StatusCode and Success are filled further down once Success is
                                // checked.
                                var responseObject = JsonConvert.DeserializeObject<SetDebtECPaymentDocumentResponse>(jsonResponse);
                                response.ResponseBody = responseObject;
                            }

                            // For a reply whose CodigoResultado is "009", the success block is
                            // skipped, this block copies the code into Message and
                            // DescripcionResultado into ResponseBody as a plain string, and the
                            // method returns before the Success check.
                            if (cdgResult == "009")
                            {
                                response.Message = body["Body"]["CodigoResultado"].ToString();
                                // A missing DescripcionResultado makes the indexer return null,
                                // and ToString then throws, which sends the "009" case to the
                                // exception response.
                                response.ResponseBody = body["Body"]["DescripcionResultado"].ToString();
                                // This is written as a literal rather than a ResponseStatusCode
                                // member, so any code that checks for this outcome has to compare
                                // against the same number.
                                response.StatusCode = -100;
                                response.Success = false;
                                return response;
                            }

                            if (Success)
                            {
                                response.Message = requestSetDebtPaymentDocument.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // PrepareErrorResponse receives the parsed body rather than the
                                // HTTP message, because the HTTP status here was OK and the
                                // failure lies in the service's result code.
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestSetDebtPaymentDocument.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The key is the runtime type, the same key used for the environment
                            // lookup, so only this service type's cached token entry is emptied.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            response = await CallServiceSetDebtPaymentDocument(jsonObjRequest);
                        }
                        else
                        {
                            // Every non-OK status other than a first 401 arrives here, for example
                            // a 500, or a 401 seen during the retry.
                            response = PrepareHttpError(response, requestSetDebtPaymentDocument);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = MasterBase.PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Takes pre-serialized JSON so both GetHistoricalPayment overloads can share this path,
        /// and so the header can be read back from the request text after the call.
        /// </summary>
        public async Task<ServiceResponse> CallServiceGetHistoricalPayment(string jsonObjRequest)
        {
            // Accepts any JSON string. The SistemaOrigen check below decides which result codes
            // count as success, so the same reply code can succeed for one system and fail for
            // another.
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        // Historical payments, payment profiles, payment points, receipts and ATS
                        // validation all post to RETRIEVE_PATH; the debt document, receipt
                        // creation, new payment date and agreement calls use CREATE_PATH.
                        var requestPaymentRetrieve = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var jsonResponse = await requestPaymentRetrieve.Content.ReadAsStringAsync();
                        if (requestPaymentRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The request JSON is parsed again here because the accepted success
                            // code depends on the "SistemaOrigen" header value sent, not on
                            // anything in the response.
                            JObject request = JObject.Parse(jsonObjRequest);
                            // Convert.ToString turns a missing SistemaOrigen, a null JToken, into
                            // an empty string, which matches no branch below. A missing Header
                            // instead makes the second indexer run on null and throw.
                            string cdgSistema = Convert.ToString(request["Header"]["SistemaOrigen"]);

                            JObject body = JObject.Parse(jsonResponse);
                            // Unlike SistemaOrigen, the result code uses ToString directly, so a
                            // missing CodigoResultado throws instead of becoming an empty string.
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();

                            // For SistemaOrigen "EDEL" and CodigoResultado "0", no branch sets
                            // Success, so the reply goes to PrepareErrorResponse even though "0"
                            // succeeds for "CH", "COD" and "OH".
                            var Success = false;
                            // Each origin system has its own success code for the same call: "CH"
                            // and "OH" accept "0" or "000", "EDEL" accepts only "100", "COD" only
                            // "0", "CELG" only "SUC001". Any other system value never succeeds and
                            // falls through to the error response.
                            if (cdgSistema == "CH")
                            {
                                // The comparisons are exact and case-sensitive, so values such as
                                // "ch" or " 0" do not match.
                                if (cdgResult == "0" || cdgResult == "000")
                                {
                                    Success = true;
                                    // Every branch deserializes into the same response type, so
                                    // the system value changes only whether the call succeeds, not
                                    // the shape of ResponseBody.
                                    var responseObject = JsonConvert.DeserializeObject<GetHistoricalPaymentsResponse>(jsonResponse);
                                    response.ResponseBody = responseObject;
                                }
                            }

                            // These checks are separate ifs rather than else-ifs, but cdgSistema
                            // can equal only one of the tested values, so at most one
                            // deserialization runs.
                            if (cdgSistema == "EDEL" && cdgResult == "100")
                            {
                                Success = true;
                                var responseObject = JsonConvert.DeserializeObject<GetHistoricalPaymentsResponse>(jsonResponse);
                                response.ResponseBody = responseObject;
                            }

                            if (cdgSistema == "COD" && cdgResult == "0")
                            {
                                Success = true;
                                var responseObject = JsonConvert.DeserializeObject<GetHistoricalPaymentsResponse>(jsonResponse);
                                response.ResponseBody = responseObject;
                            }

                            if (cdgSistema == "CELG" && cdgResult == "SUC001")
                            {
                                Success = true;
                                var responseObject = JsonConvert.DeserializeObject<GetHistoricalPaymentsResponse>(jsonResponse);
                                response.ResponseBody = responseObject;
                            }

                            // Accepts the same two codes as the "CH" block, checked on its own.
                            if (cdgSistema == "OH")
                            {
                                if (cdgResult == "000" || cdgResult == "0")
                                {
                                    Success = true;
                                    GetHistoricalPaymentsResponse responseObject = JsonConvert.DeserializeObject<GetHistoricalPaymentsResponse>(jsonResponse);
                                    response.ResponseBody = responseObject;
                                }
                            }

                            // Code "009" is checked after the success branches and returns early,
                            // so it overrides any success flag set above and yields StatusCode
                            // -100 with the server's description text as the body.
                            if (cdgResult == "009")
                            {
                                // Here Message carries the service code "009" instead of an HTTP
                                // status name, and ResponseBody holds a string rather than a
                                // GetHistoricalPaymentsResponse, so StatusCode must be checked
                                // before ResponseBody is cast.
                                response.Message = body["Body"]["CodigoResultado"].ToString();
                                response.ResponseBody = body["Body"]["DescripcionResultado"].ToString();
                                response.StatusCode = -100;
                                response.Success = false;
                                return response;
                            }

                            if (Success)
                            {
                                // On success, Message gets the HTTP status name, and the service's
                                // result code is kept only inside ResponseBody.
                                response.Message = requestPaymentRetrieve.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // The non-success case builds its error from the parsed body,
                                // which still holds the service's own result code.
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestPaymentRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The recursive call receives the same string, so the header and body
                            // are resent exactly as before, and the SistemaOrigen check works the
                            // same way on the retried reply.
                            response = await CallServiceGetHistoricalPayment(jsonObjRequest);
                        }
                        else
                        {
                            // A second 401 during the retry also lands here, because
                            // retryingAfterUnauthorized is already true.
                            response = PrepareHttpError(response, requestPaymentRetrieve);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = MasterBase.PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Payment points accept either "0" or "200" as the success code.
        /// </summary>
        public async Task<ServiceResponse> GetPaymentPoints(GetPaymentPointsRequest request)
        {
            // A fresh response is built for each call, including each recursive retry.
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // The request is serialized inside the try block, so a serialization
                        // failure becomes an exception response here, unlike in
                        // SetDebtECPaymentDocument.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        var requestPaymentRetrieve = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var jsonResponse = await requestPaymentRetrieve.Content.ReadAsStringAsync();
                        if (requestPaymentRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // Only CodigoResultado decides the outcome; unlike the historical
                            // call, SistemaOrigen plays no part.
                            JObject body = JObject.Parse(jsonResponse);
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();
                            if (cdgResult == "0"
                                               || cdgResult == "200")
                            {
                                // The typed deserialization runs only after the code check passes;
                                // a conversion failure at this point is still caught below.
                                GetPaymentPointsResponse responseObject = JsonConvert.DeserializeObject<GetPaymentPointsResponse>(jsonResponse);
                                response.Message = requestPaymentRetrieve.StatusCode.ToString();
                                response.ResponseBody = responseObject;
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // Any other code, for example "000", which other methods here
                                // accept, is reported as an error for payment points.
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestPaymentRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retry passes the original request object, so it is serialized
                            // again in the nested call.
                            response = await GetPaymentPoints(request);
                        }
                        else
                        {
                            response = PrepareHttpError(response, requestPaymentRetrieve);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = MasterBase.PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Receipts are deserialized as GetHistoricalPaymentsResponse, and only result code "0" is
        /// treated as success.
        /// </summary>
        public async Task<ServiceResponse> GetPaymentReceipt(GetPaymentsReceiptRequest request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // The request is serialized with default settings, so null properties are
                        // sent as JSON nulls.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        var requestPaymentRetrieve = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var jsonResponse = await requestPaymentRetrieve.Content.ReadAsStringAsync();
                        if (requestPaymentRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject body = JObject.Parse(jsonResponse);
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();
                            // A reply with "000" or "200", both accepted by other methods here, is
                            // an error for receipts.
                            if (cdgResult == "0")
                            {
                                GetHistoricalPaymentsResponse responseObject = JsonConvert.DeserializeObject<GetHistoricalPaymentsResponse>(jsonResponse);
                                response.Message = requestPaymentRetrieve.StatusCode.ToString();
                                response.ResponseBody = responseObject;
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestPaymentRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The retry calls the public method again, which repeats the
                            // serialization, the network check and the token request.
                            response = await GetPaymentReceipt(request);
                        }
                        else
                        {
                            response = PrepareHttpError(response, requestPaymentRetrieve);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = MasterBase.PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Receipt creation omits null properties from the request JSON. The response type depends
        /// on the origin system: "OH" uses the Faro response model, every other system uses
        /// CreatePaymentResponseResponse.
        /// </summary>
        public async Task<ServiceResponse> CreatePaymentReceipt(CreatePaymentReceiptRequestFaro request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // NullValueHandling.Ignore drops null properties from the JSON. A null
                        // Header is therefore left out, and the Header.SistemaOrigen lookup below
                        // then throws.
                        string jsonObjRequest = JsonConvert.SerializeObject(request, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        var requestNewRequest = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        var jsonResponse = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            // The request text is parsed only after an OK reply, so the origin
                            // system affects how the reply is read, not what is sent.
                            JObject requestBody = JObject.Parse(jsonObjRequest);
                            string cdgSistema = Convert.ToString(requestBody["Header"]["SistemaOrigen"]);

                            JObject body = JObject.Parse(jsonResponse);
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();

                            // For SistemaOrigen "OH" with "000", the first block is skipped by the
                            // != check and the second sets Success with a
                            // CreatePaymentResponseResponseFaro body. For "CH" with "000", neither
                            // block matches and the error response is built.
                            var Success = false;
                            // The "OH" exclusion keeps this branch from producing the non-Faro
                            // model for that system; "OH" success is decided in the block below,
                            // which also accepts "000".
                            if (cdgResult == "0"
                                                            && cdgSistema != "OH")
                            {
                                Success = true;
                                var responseObject = JsonConvert.DeserializeObject<CreatePaymentResponseResponse>(jsonResponse);
                                response.ResponseBody = responseObject;
                            }

                            if (cdgSistema == "OH")
                            {
                                if (cdgResult == "0" || cdgResult == "000")
                                {
                                    Success = true;
                                    // The Faro response model is used only on this path;
                                    // ResponseBody's runtime type therefore depends on
                                    // SistemaOrigen, and callers must cast it accordingly.
                                    CreatePaymentResponseResponseFaro responseObject = JsonConvert.DeserializeObject<CreatePaymentResponseResponseFaro>(jsonResponse);
                                    response.ResponseBody = responseObject;
                                }
                            }

                            if (Success)
                            {
                                response.Message = requestNewRequest.StatusCode.ToString();
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // Reached when neither block set Success, including for any system
                                // that returns a code other than "0".
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The same request object is passed again, so NullValueHandling.Ignore
                            // applies to the resent JSON as well.
                            response = await CreatePaymentReceipt(request);
                        }
                        else
                        {
                            response = PrepareHttpError(response, requestNewRequest);
                        }
                    }
                }
                else
                {
                    response = MasterBase.PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = MasterBase.PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Posts a new payment date request to CREATE_PATH, with null properties left out, and
        /// decides success on CodigoResultado alone; SistemaOrigen is not read.
        /// </summary>
        public async Task<ServiceResponse> CreateNewPaymentDate(CreateNewPaymentDateRequest request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        string jsonObjRequest = JsonConvert.SerializeObject(request, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        var requestNewRequest = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        var jsonResponse = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            // Parsing and the indexers below throw on a body without
                            // Body.CodigoResultado, and the catch turns that into an exception
                            // response.
                            JObject body = JObject.Parse(jsonResponse);
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();
                            // "ERR000" and "ERR006" are also treated as success for a new payment
                            // date, so callers must inspect the response body to tell these cases
                            // apart from "0".
                            if (cdgResult == "0"
                                            || cdgResult == "ERR000"
                                            || cdgResult == "ERR006")
                            {
                                CreateNewPaymentDateResponse responseObject = JsonConvert.DeserializeObject<CreateNewPaymentDateResponse>(jsonResponse);
                                response.Message = requestNewRequest.StatusCode.ToString();
                                response.ResponseBody = responseObject;
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // The body-based error helper is still used through its return
                                // value here.
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The retried result is returned directly. The later error helpers in
                            // this method take the response by ref instead of reassigning it.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            var response1 = await CreateNewPaymentDate(request);
                            return response1;
                        }
                        else
                        {
                            // The ref overload can fill or replace response, so the value returned
                            // at the end is whatever it leaves in this local.
                            PrepareHttpError(ref response, requestNewRequest);
                        }
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref response);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the recursive retry are already handled within that
                // call and never reach this catch, because the retry returns before this point.
                MasterBase.PrepareReponseException(ref response, ex);
            }
            return response;
        }

        /// <summary>
        /// Creates an agreement. "0", "000" and "ERR000" all count as success; null properties are
        /// left out of the request JSON.
        /// </summary>
        public async Task<ServiceResponse> CreateAts(CreateAtsRequestFaro request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // Null properties are dropped, matching CreatePaymentReceipt and
                        // CreateNewPaymentDate.
                        string jsonObjRequest = JsonConvert.SerializeObject(request, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                        // This writes the full request JSON to the console on every call.
                        System.Console.WriteLine("CreateAts jsonObjRequest" + jsonObjRequest);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        var requestNewRequest = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        var jsonResponse = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject body = JObject.Parse(jsonResponse);
                            // Only CodigoResultado is read; the agreement outcome does not depend
                            // on SistemaOrigen.
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();
                            // Compared with CreateNewPaymentDate, "000" is accepted here and
                            // "ERR006" is not, so an "ERR006" reply goes to PrepareErrorResponse.
                            if (cdgResult == "0"
                                            || cdgResult == "ERR000"
                                            || cdgResult == "000")
                            {
                                // ResponseBody is a CreateAtsResponse for all three accepted
                                // codes, so telling "ERR000" apart from "0" requires reading the
                                // code inside it.
                                CreateAtsResponse responseObject = JsonConvert.DeserializeObject<CreateAtsResponse>(jsonResponse);
                                response.Message = requestNewRequest.StatusCode.ToString();
                                response.ResponseBody = responseObject;
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // As in CreateNewPaymentDate, the nested result is returned at once
                            // instead of flowing to the final return.
                            var response1 = await CreateAts(request);
                            return response1;
                        }
                        else
                        {
                            // Every non-OK status other than a first 401, including a 401 during
                            // the retry, is handled by the ref overload.
                            PrepareHttpError(ref response, requestNewRequest);
                        }
                    }
                }
                else
                {
                    MasterBase.PrepareNoInternetResponse(ref response);
                }
            }
            catch (Exception ex)
            {
                MasterBase.PrepareReponseException(ref response, ex);
            }
            return response;
        }

        /// <summary>
        /// The request is typed as object and serialized as it is, so it must contain a
        /// "Header.SistemaOrigen" value; otherwise the header lookup below throws and the catch
        /// turns it into an exception response.
        /// </summary>
        public async Task<ServiceResponse> GetValidateATS(object request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment _modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    String token = await CallToken(_modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // Serialized with default settings from whatever runtime object is passed,
                        // so the JSON shape depends entirely on the caller's object.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");
                        // ATS validation is a read and uses RETRIEVE_PATH, while CreateAts uses
                        // CREATE_PATH.
                        var requestPaymentRetrieve = await HttpClient.PostAsync(getURLServices(_modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        var jsonResponse = await requestPaymentRetrieve.Content.ReadAsStringAsync();
                        if (requestPaymentRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject requestBody = JObject.Parse(jsonObjRequest);
                            // A missing Header makes the second indexer throw. A Header without
                            // SistemaOrigen yields an empty string, which is not "OH", so such a
                            // reply goes to the error response.
                            string cdgSistema = Convert.ToString(requestBody["Header"]["SistemaOrigen"]);
                            JObject body = JObject.Parse(jsonResponse);
                            string cdgResult = body["Body"]["CodigoResultado"].ToString();
                            // For "OH" any result code is accepted as success, because ToString
                            // never returns null; the caller has to interpret the code inside
                            // GetValidateATSResponse. Every other system always goes to the error
                            // response.
                            if (cdgSistema == "OH" && cdgResult != null)
                            {
                                GetValidateATSResponse responseObject = JsonConvert.DeserializeObject<GetValidateATSResponse>(jsonResponse);
                                response.Message = requestPaymentRetrieve.StatusCode.ToString();
                                response.ResponseBody = responseObject;
                                response.StatusCode = ResponseStatusCode.OK;
                                response.Success = true;
                            }
                            else
                            {
                                // A non-"OH" system reaches here even with a code that succeeds
                                // elsewhere, for example "CH" with "0".
                                response = PrepareErrorResponse(response, body);
                            }
                        }
                        else if (requestPaymentRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Unlike CreateNewPaymentDate and CreateAts, the retried result is
                            // assigned and then returned through the final return statement, which
                            // yields the same value.
                            response = await GetValidateATS(request);
                        }
                        else
                        {
                            // The ref overload sets the final content of response for non-OK
                            // replies.
                            PrepareHttpError(ref response, requestPaymentRetrieve);
                        }
                    }
                }
                else
                {
                    // When the network is unavailable, no token is requested and only this helper
                    // shapes the response.
                    MasterBase.PrepareNoInternetResponse(ref response);
                }
            }
            catch (Exception ex)
            {
                // The ref overload records the exception into response before the final return.
                MasterBase.PrepareReponseException(ref response, ex);
            }
            return response;
        }
    }
}
