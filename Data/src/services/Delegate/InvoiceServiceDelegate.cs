using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Invoice.Create;
using Data.models.Request.Invoice.Delete;
using Data.models.Request.Invoice.Retrieve;
using Data.models.Request.Invoice.Update;
using Data.models.Response.Invoice.Create;
using Data.models.Response.Invoice.Retrieve;
using Data.models.Response.Invoice.Update;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    /// <summary>
    ///     Here this called invoice service negotiate with service provider. Data is passed to the service provider and
    ///     return the processed data.
    /// </summary>
    public sealed class InvoiceServiceDelegate : ServiceBase<InvoiceServiceDelegate>
    {
        /// <summary>
        ///     The constructor the Invoice service delegate class
        /// </summary>
        private InvoiceServiceDelegate()
        {
        }


        /// <summary>
        ///     Subscribe digital invoice asynchronously
        /// </summary>
        /// <param name="request">
        ///     The request model contains the header of type Header and Request body of type
        ///     SubscribeDigitalInvoiceRequest
        /// </param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> SubcribeDigitalInvoice(SubscribeDigitalInvoiceRequest request)
        {
            // Each branch below either fills fields on this value or replaces it with what a
            // Prepare helper returns, and the single return at the end hands back whichever value
            // the branch left.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                // The network check comes before the environment lookup and CallToken, so an
                // offline call makes no token request and no POST and goes straight to
                // PrepareNoInternetResponse.
                if (GetNetworkStatus())
                {
                    // The service URL is looked up by the runtime type of the shared instance, so
                    // this type must have entries in both TYPE_SERVICE and SERVICE_URL. A missing
                    // key throws, and the catch below turns that into an exception response.
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // An empty or null token skips the whole request, and the method returns the
                    // ServiceResponse it started with, without setting any error.
                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The client is prepared with the token before the POST, so the request
                        // carries the token just obtained.
                        PrepareClient(token);


                        // The request is serialized with JsonConvert's default settings, so the
                        // JSON keys follow the request model's property names or any JSON
                        // attributes the model itself declares.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        // StringContent with Encoding.UTF8 and "application/json" sends the
                        // Content-Type header as application/json with a utf-8 charset.
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // Subscribing posts to the create path of the environment found above;
                        // getURLServices builds the address from that environment and the path
                        // constant.
                        var requestSubcribDigitalInvoiceRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);

                        // The body is read as text for every HTTP status, so that on a 200 the
                        // same string can be parsed once into a JObject for the code check and
                        // once into the typed response.
                        var responseEntitySubcribDigitalInvoice =
                            await requestSubcribDigitalInvoiceRetrieve.Content.ReadAsStringAsync();

                        // Only an HTTP 200 body is parsed. A success at the HTTP level still
                        // depends on Body.CodigoResultado below.
                        if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // JObject.Parse throws on text that is not a JSON object, such as an
                            // HTML error page sent with status 200, and that exception is handled
                            // by the outer catch.
                            JObject jsonObjResponse = JObject.Parse(responseEntitySubcribDigitalInvoice);
                            // CodigoResultado is compared as text, so "0" and "000" are different
                            // values. A body without Body or CodigoResultado throws here and is
                            // handled by the outer catch.
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            if (statusCode == "0")
                            {
                                // The whole response text, not just its Body part, is deserialized
                                // into SubscribeDigitalInvoiceResponse, and only after the result
                                // code is known to be "0".
                                SubscribeDigitalInvoiceResponse subscribeDigitalInvoiceResponse =
                                    JsonConvert.DeserializeObject<SubscribeDigitalInvoiceResponse>(
                                        responseEntitySubcribDigitalInvoice);
                                // Message holds the name of the HTTP status, so on this path
                                // HttpStatusCode.OK.ToString() stores the text "OK".
                                serviceResponse.Message = requestSubcribDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = subscribeDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other code, for example a Body whose CodigoResultado is "5",
                                // ends here, and PrepareErrorResponse receives the parsed JObject
                                // rather than the raw text.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clearing the cached token for this service type makes the repeated
                            // call below go through CallToken again rather than reuse the rejected
                            // value from this cache. This step is made once; a further 401 gets the
                            // HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // The flag is set before the repeated call so that the nested call
                            // sees it and, if it also gets a 401, takes the PrepareHttpError
                            // branch instead of calling again.
                            retryingAfterUnauthorized.Value = true;
                            // The nested call runs every step again, including the network check,
                            // the environment lookup and CallToken, and its whole result replaces
                            // serviceResponse.
                            serviceResponse = await SubcribeDigitalInvoice(request);
                        }
                        else
                        {
                            // Every other HTTP status ends here, for example a 500, or a 401 that
                            // arrives while retryingAfterUnauthorized is already true; the helper
                            // receives the full HttpResponseMessage.
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestSubcribDigitalInvoiceRetrieve);
                        }
                    }
                }
                else
                {
                    // Without a network connection the helper builds the response, and no token or
                    // HTTP work is done.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Any failure along the way, including network, parsing and lookup failures, ends
                // here and is reported through the response instead of being thrown to the caller.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            // Every branch, the exception branch included, returns through this one statement.
            return serviceResponse;
        }


        /// <summary>
        ///  Subscribe digital invoice asynchronously
        /// </summary>
        /// <param name="request">
        ///     The request model contains the header of type Header and Request body of type
        ///     SubscribeDigitalInvoiceRequest
        /// </param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> SubcribeDigitalInvoiceCL(SubscribeDigitalInvoiceRequestCL request)
        {
            // This has the same flow as SubcribeDigitalInvoice, but it also accepts result code
            // "29" as a success.
            ServiceResponse serviceResponse = default(ServiceResponse);

            // The try covers the dictionary lookups, CallToken, the POST and all JSON parsing, so
            // a KeyNotFoundException, an HttpRequestException or a JSON error each become an
            // exception response.
            try
            {
                if (GetNetworkStatus())
                {
                    // Both dictionaries are keyed off Instance.GetType(), the same key used later
                    // to clear the token cache on a 401.
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The client is prepared again on each call, so a token replaced after a
                        // 401 is applied before the repeated POST.
                        PrepareClient(token);


                        // The CL request model is serialized here and posted to the same create
                        // path as SubcribeDigitalInvoice.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        var requestSubcribDigitalInvoiceRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);

                        var responseEntitySubcribDigitalInvoice =
                            await requestSubcribDigitalInvoiceRetrieve.Content.ReadAsStringAsync();

                        // Only a 200 body is examined for a result code; a non-200 body is read
                        // above but not parsed.
                        if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonObjResponse = JObject.Parse(responseEntitySubcribDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // Result "0" gives the usual success with StatusCode set to
                            // ResponseStatusCode.OK.
                            if (statusCode == "0")
                            {
                                SubscribeDigitalInvoiceResponse subscribeDigitalInvoiceResponse =
                                    JsonConvert.DeserializeObject<SubscribeDigitalInvoiceResponse>(
                                        responseEntitySubcribDigitalInvoice);
                                serviceResponse.Message = requestSubcribDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = subscribeDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "29")
                            {
                                // The "29" branch deserializes into the same
                                // SubscribeDigitalInvoiceResponse type as the "0" branch.
                                SubscribeDigitalInvoiceResponse subscribeDigitalInvoiceResponse =
                                    JsonConvert.DeserializeObject<SubscribeDigitalInvoiceResponse>(
                                        responseEntitySubcribDigitalInvoice);
                                serviceResponse.Message = requestSubcribDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = subscribeDigitalInvoiceResponse;
                                // StatusCode is set to 29 here rather than ResponseStatusCode.OK,
                                // so a caller can tell a "29" result from a "0" result even though
                                // Success is true for both.
                                serviceResponse.StatusCode = 29;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any code other than "0" or "29", for example "30", goes to
                                // PrepareErrorResponse with the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The cache entry is overwritten with an empty string under the same
                            // type key used for the environment lookup, so the next CallToken for
                            // this service does not get the rejected token.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The repeat goes through SubcribeDigitalInvoiceCL itself, so "29" is
                            // still accepted as success on the second attempt.
                            serviceResponse = await SubcribeDigitalInvoiceCL(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestSubcribDigitalInvoiceRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline calls take this branch and make no HTTP request.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // The exception is passed to the helper, and the caller receives the helper's
                // response instead of the exception.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Takes the BR request model, and posts it with a token obtained for this delegate's type.
        /// </summary>
        public async Task<ServiceResponse> SubcribeDigitalInvoiceBR(SubscribeDigitalInvoiceRequestBR request)
        {
            // This uses the same flow and create path as the other subscribe calls. For this
            // request, "SUC001" and "200" are the only result codes treated as success.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // If CallToken returns null or an empty string, none of the inner branches run
                    // and the response is returned as it was first set.
                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        // The BR request model is serialized as is and posted as the JSON body.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        var requestSubcribDigitalInvoiceRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);

                        var responseEntitySubcribDigitalInvoice =
                            await requestSubcribDigitalInvoiceRetrieve.Content.ReadAsStringAsync();

                        // The 200 check is on the HTTP layer; whether the call counts as success
                        // is then decided by the text of Body.CodigoResultado.
                        if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonObjResponse = JObject.Parse(responseEntitySubcribDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // The comparison is ordinal and case-sensitive, so "suc001" or "SUC001
                            // " with a trailing space do not match and fall through to the error
                            // branch.
                            if (statusCode == "SUC001")
                            {
                                SubscribeDigitalInvoiceResponse subscribeDigitalInvoiceResponse =
                                    JsonConvert.DeserializeObject<SubscribeDigitalInvoiceResponse>(
                                        responseEntitySubcribDigitalInvoice);
                                serviceResponse.Message = requestSubcribDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = subscribeDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "200")
                            {
                                // This branch repeats the "SUC001" branch exactly, so after a
                                // success the response fields do not show which of the two codes
                                // the server sent.
                                SubscribeDigitalInvoiceResponse subscribeDigitalInvoiceResponse =
                                    JsonConvert.DeserializeObject<SubscribeDigitalInvoiceResponse>(
                                        responseEntitySubcribDigitalInvoice);
                                serviceResponse.Message = requestSubcribDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = subscribeDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other code, for example "0", which the other subscribe
                                // methods accept, is an error for this request.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestSubcribDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call is the BR method, so the same two success codes
                            // apply on the second attempt.
                            serviceResponse = await SubcribeDigitalInvoiceBR(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestSubcribDigitalInvoiceRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Exceptions thrown inside the nested retry call are caught by that call's own
                // handler, so this handler only sees failures from the current attempt.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }

        /// <summary>
        ///     Get historical invoices asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     GetHistoricalInvoicesRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetHistoricalInvoices(GetHistoricalInvoicesRequest request,
            string districtCode = "UNDEFINED")
        {
            // districtCode defaults to "UNDEFINED", which matches none of the checks below.
            // Success is then decided by Header.SistemaOrigen and Header.CodSistema alone.
            ServiceResponse serviceResponse = default(ServiceResponse);


            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // The token is requested with the environment found above, so a missing
                    // environment fails before any token request.
                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        // The serialized string is kept in jsonObjRequest because it is both sent
                        // as content and parsed again below to read the origin.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // History is read from the retrieve path of the environment.
                        var requestDigitalInvoiceRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH),
                                content);

                        var responseEntityDigitalInvoice =
                            await requestDigitalInvoiceRetrieve.Content.ReadAsStringAsync();

                        if (requestDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The response is parsed before the request, so a non-JSON response
                            // body fails here first.
                            var jsonObjResponse = JObject.Parse(responseEntityDigitalInvoice);

                            // The outgoing JSON is parsed again to read Header.SistemaOrigen as it
                            // was actually serialized. The "OH" check below uses this value, while
                            // the other checks read the request object.
                            JObject jsonObjRequest2 = JObject.Parse(jsonObjRequest);

                            // If Header exists but has no SistemaOrigen, the indexer yields null
                            // and Convert.ToString turns it into an empty string, which matches no
                            // origin check.
                            var origen = Convert.ToString(jsonObjRequest2["Header"]["SistemaOrigen"]);

                            // The result code is taken as text, and each rule below compares
                            // against its own literal strings.
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // The checks below only ever set divide to true and never reset it. A
                            // response counts as success if any rule matches its origin and result
                            // code.
                            var divide = false;
                            // For example, origin "CH" with code "000" succeeds, but origin "COD"
                            // with code "000" does not.
                            if (request.Header.SistemaOrigen == "CH")
                            {
                                // For origin "CH", both "0" and "000" are accepted, for example a
                                // reply with "000" to a CH request succeeds.
                                if (statusCode == "0" || statusCode == "000")
                                    divide = true;
                            }

                            // For origin "EDEL", only "100" is accepted, so an EDEL request
                            // answered with "0" falls through to the error branch unless a later
                            // rule matches.
                            if (request.Header.SistemaOrigen == "EDEL")
                                if (statusCode == "100")
                                    divide = true;

                            // For origin "COD", only "0" is accepted.
                            if (request.Header.SistemaOrigen == "COD")
                                if (statusCode == "0")
                                    divide = true;

                            // The district check comes first in this chain. When districtCode is
                            // "CEARA", only "0" is accepted here, and the two "APP" rules below
                            // are skipped.
                            if (districtCode == "CEARA")
                            {
                                // With districtCode "CEARA", "0" is accepted whatever the origin;
                                // for example a CEARA call with origin "APP" and code "SUC001"
                                // does not succeed through this chain.
                                if (statusCode == "0")
                                    divide = true;
                            }
                            else if (request.Header.CodSistema == "RIOSAPSYN" &&
                                     request.Header.SistemaOrigen == "APP")
                            {
                                // This branch needs both CodSistema "RIOSAPSYN" and origin "APP",
                                // and then accepts only "0".
                                if (statusCode == "0")
                                    divide = true;
                            }
                            else if (request.Header.SistemaOrigen == "APP")
                            {
                                // An "APP" request with any other CodSistema accepts only
                                // "SUC001".
                                if (statusCode == "SUC001")
                                    divide = true;
                            }

                            // Origin "OH" with "000" is read into the Faro response type and
                            // returns at once. This keeps the generic deserialization below from
                            // overwriting ResponseBody.
                            if (origen == "OH")
                                if (statusCode == "000")
                                {
                                    divide = true;
                                    var historicalInvoices =
                                        JsonConvert
                                            .DeserializeObject<GetHistoricalInvoicesResponseFaro>(
                                                responseEntityDigitalInvoice);
                                    serviceResponse.Message = requestDigitalInvoiceRetrieve.StatusCode.ToString();
                                    serviceResponse.ResponseBody = historicalInvoices;
                                    serviceResponse.ResponseBody = historicalInvoices;
                                    serviceResponse.StatusCode = ResponseStatusCode.OK;
                                    serviceResponse.Success = true;
                                    // The early return still comes back through the normal path,
                                    // so the caller gets the same fields as in other successes.
                                    return serviceResponse;
                                }

                            // Every other accepted combination is read into the common
                            // GetHistoricalInvoicesResponse type.
                            if (divide)
                            {
                                // Every accepted combination except OH with "000" is read into
                                // GetHistoricalInvoicesResponse from the full response text.
                                var historicalInvoices =
                                    JsonConvert.DeserializeObject<GetHistoricalInvoicesResponse>(
                                        responseEntityDigitalInvoice);
                                // As in the other methods, Message becomes "OK", the name of the
                                // HTTP status.
                                serviceResponse.Message = requestDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = historicalInvoices;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // When no rule matched, for example origin "EDEL" with code "0"
                                // and no CEARA district, the parsed body goes to
                                // PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The rejected token is cleared for this delegate's type only; entries
                            // for other service types in tokensServices are left alone.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // districtCode is passed again so the repeated call applies the same
                            // success rules.
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await GetHistoricalInvoices(request, districtCode);
                        }
                        else
                        {
                            // Other HTTP statuses, or a second 401 while the flag is set, are
                            // reported from the HttpResponseMessage.
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestDigitalInvoiceRetrieve);
                        }
                    }
                }
                else
                {
                    // An offline call takes this branch, and none of the origin rules are
                    // evaluated.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Errors thrown while reading the origin or the result code, such as a missing
                // Header or Body, are reported here.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }

        /// <summary>
        ///     Get historical invoices PDF base64 link asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of typ
        ///     GetHistoricalInvoicesPDFBase64Request</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetHistoricalInvoicesPDFBase64(
            GetHistoricalInvoicesPDFBase64Request request)
        {
            // This method uses the retrieve path. Only result code "0" is treated as success.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // CallToken receives the environment so the token belongs to this service's
                    // configuration.
                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The token is set on the shared client just before the POST below.
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The PDF request goes to the retrieve path like the other read
                        // operations.
                        var requestDigitalInvoiceRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH),
                                content);

                        var responseEntityDigitalInvoice =
                            await requestDigitalInvoiceRetrieve.Content.ReadAsStringAsync();

                        // Only an HTTP 200 leads to parsing the body for a result code.
                        if (requestDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonObjResponse = JObject.Parse(responseEntityDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // Only the text "0" is accepted, so "000" or "SUC001" are errors here.
                            if (statusCode == "0")
                            {
                                // The full response text is deserialized into
                                // GetHistoricalInvoicesPDFBase64Response, which is then exposed as
                                // ResponseBody.
                                GetHistoricalInvoicesPDFBase64Response
                                    getHistoricalInvoicesPDFBase64Response =
                                        JsonConvert
                                            .DeserializeObject<GetHistoricalInvoicesPDFBase64Response>(
                                                responseEntityDigitalInvoice);
                                serviceResponse.Message = requestDigitalInvoiceRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getHistoricalInvoicesPDFBase64Response;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other result code is passed to PrepareErrorResponse together
                                // with the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestDigitalInvoiceRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call repeats the whole method with the same request
                            // object, which is serialized again.
                            serviceResponse = await GetHistoricalInvoicesPDFBase64(request);
                        }
                        else
                        {
                            // A non-200 status other than a first 401 is reported through
                            // PrepareHttpError.
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestDigitalInvoiceRetrieve);
                        }
                    }
                    else
                    {
                        // Unlike the other methods, a missing token here is reported as a
                        // no-internet response instead of returning an untouched response.
                        serviceResponse = PrepareNoInternetResponse(serviceResponse);
                    }
                }
                else
                {
                    // Offline is reported the same way as a missing token in this method, so the
                    // two cases cannot be told apart from the response.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Exceptions, including parsing failures, are reported here.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        ///     Get digital invoices status response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     GetDigitalInvoicesStatusRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetDigitalInvoicesStatus(GetDigitalInvoicesStatusRequest request)
        {
            // This accepts "0", "02", "SUC001" and "200" as results. Only "02" sets a different
            // StatusCode.
            ServiceResponse serviceResponse = default(ServiceResponse);


            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // The token comes from CallToken on each call; the cache cleared on a 401 is
                    // what decides whether a new one is fetched.
                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The status query goes to the retrieve path.
                        var requestDigitalInvoiceStatusRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH),
                                content);

                        var responseEntityDigitalInvoiceStatus =
                            await requestDigitalInvoiceStatusRetrieve.Content.ReadAsStringAsync();

                        if (requestDigitalInvoiceStatusRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The body is parsed only after an HTTP 200, as in the other methods.
                            JObject jsonObjResponse = JObject.Parse(responseEntityDigitalInvoiceStatus);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // "0" is the first of four accepted codes; they are tested in order,
                            // and each one is an exact text match.
                            if (statusCode == "0")
                            {
                                GetDigitalInvoicesStatusResponse getDigitalInvoicesStatusResponse =
                                    JsonConvert.DeserializeObject<GetDigitalInvoicesStatusResponse>(
                                        responseEntityDigitalInvoiceStatus);
                                serviceResponse.Message = requestDigitalInvoiceStatusRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getDigitalInvoicesStatusResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "02")
                            {
                                // The "02" branch deserializes into the same type as the other
                                // success branches, so only StatusCode differs.
                                GetDigitalInvoicesStatusResponse getDigitalInvoicesStatusResponse =
                                    JsonConvert.DeserializeObject<GetDigitalInvoicesStatusResponse>(
                                        responseEntityDigitalInvoiceStatus);
                                serviceResponse.Message = requestDigitalInvoiceStatusRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getDigitalInvoicesStatusResponse;
                                // The text "02" maps to the integer 2 here, and a reply with "2"
                                // would not match this branch and would end as an error.
                                serviceResponse.StatusCode = 2;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "SUC001")
                            {
                                // "SUC001" is accepted with the plain OK status, the same as "0".
                                GetDigitalInvoicesStatusResponse getDigitalInvoicesStatusResponse =
                                    JsonConvert.DeserializeObject<GetDigitalInvoicesStatusResponse>(
                                        responseEntityDigitalInvoiceStatus);
                                serviceResponse.Message = requestDigitalInvoiceStatusRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getDigitalInvoicesStatusResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "200")
                            {
                                // "200" is also accepted and also gets ResponseStatusCode.OK.
                                GetDigitalInvoicesStatusResponse getDigitalInvoicesStatusResponse =
                                    JsonConvert.DeserializeObject<GetDigitalInvoicesStatusResponse>(
                                        responseEntityDigitalInvoiceStatus);
                                serviceResponse.Message = requestDigitalInvoiceStatusRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getDigitalInvoicesStatusResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Codes outside "0", "02", "SUC001" and "200" go to
                                // PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestDigitalInvoiceStatusRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call applies the same four accepted codes.
                            serviceResponse = await GetDigitalInvoicesStatus(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestDigitalInvoiceStatusRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline calls skip all HTTP work.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Failures anywhere in the try are reported through this helper.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        ///     Get invoices detail response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     GetInvoicesDetailRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetInvoicesDetail(GetInvoicesDetailRequest request)
        {
            // Fetches invoice detail through the retrieve path, and only result code "0" is
            // treated as success.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    // The environment lookup throws if this type is missing from either
                    // dictionary, and the catch below reports it.
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The client must be prepared before the POST so the request carries this
                        // call's token.
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The detail request goes to the retrieve path with the JSON body built
                        // above.
                        var requestDigitalInvoiceDetailRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH),
                                content);

                        // The body is read before the status check so the same text can be used
                        // for both parsing steps.
                        var responseEntityDigitalInvoiceDetail =
                            await requestDigitalInvoiceDetailRetrieve.Content.ReadAsStringAsync();

                        if (requestDigitalInvoiceDetailRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // Parsing throws on a non-JSON body, and that is reported through the
                            // outer catch.
                            JObject jsonObjResponse = JObject.Parse(responseEntityDigitalInvoiceDetail);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // Only the exact text "0" counts as success; "000", "SUC001" and "200"
                            // all go to the error branch.
                            if (statusCode == "0")
                            {
                                // The whole response text is deserialized into
                                // GetInvoicesDetailResponse.
                                var getInvoicesDetailResponse =
                                    JsonConvert.DeserializeObject<GetInvoicesDetailResponse>(
                                        responseEntityDigitalInvoiceDetail);
                                // Message holds the HTTP status name, which is "OK" on this path.
                                serviceResponse.Message =
                                    requestDigitalInvoiceDetailRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getInvoicesDetailResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Other codes are passed with the parsed body to
                                // PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestDigitalInvoiceDetailRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // After clearing the cached token and setting the flag, the method
                            // calls itself once with the same request.
                            serviceResponse = await GetInvoicesDetail(request);
                        }
                        else
                        {
                            // Non-200 statuses other than a first 401 are reported from the HTTP
                            // reply.
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestDigitalInvoiceDetailRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Any exception, including one from the nested call's helpers, is reported here.
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }

        /// <summary>
        ///     Get invoice expiry date response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     GetInvoiceExpiryDateRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetInvoiceExpiryDate(GetInvoiceExpiryDateRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    // A null or empty token leaves the response as it was first set, with no error
                    // filled in.
                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // Reading the expiry date uses the retrieve path; SetInvoiceExpiryDate
                        // below uses the update path.
                        var requestGetInvoiceExpiryDateRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH),
                                content);

                        var responseEntityGetInvoiceExpiryDate =
                            await requestGetInvoiceExpiryDateRetrieve.Content.ReadAsStringAsync();

                        if (requestGetInvoiceExpiryDateRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The body is parsed after an HTTP 200 so the result code can be read.
                            JObject jsonObjResponse = JObject.Parse(responseEntityGetInvoiceExpiryDate);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // For this service, success is result code "1", not "0", and
                            // StatusCode is set to 1 to match.
                            if (statusCode == "1")
                            {
                                GetInvoiceExpiryDateResponse getInvoiceExpiryDateResponse =
                                    JsonConvert.DeserializeObject<GetInvoiceExpiryDateResponse>(
                                        responseEntityGetInvoiceExpiryDate);
                                serviceResponse.Message =
                                    requestGetInvoiceExpiryDateRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getInvoiceExpiryDateResponse;
                                // The integer 1 is stored as StatusCode, matching the result code
                                // text "1", instead of ResponseStatusCode.OK.
                                serviceResponse.StatusCode = 1;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Here a reply with code "0", which is success in most other
                                // methods, is reported through PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestGetInvoiceExpiryDateRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call keeps the rule that only "1" is success.
                            serviceResponse = await GetInvoiceExpiryDate(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestGetInvoiceExpiryDateRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        /// This fetches a bill through the retrieve path. Only result code "0" is treated as
        /// success.
        /// </summary>
        public async Task<ServiceResponse> GetBill(GetBillRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The token from CallToken is applied to the shared client before posting.
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The bill request is posted to the retrieve path.
                        var requestUpdateDigitalInvoice =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var responseEntityDigitalInvoice =
                            await requestUpdateDigitalInvoice.Content.ReadAsStringAsync();

                        if (requestUpdateDigitalInvoice.StatusCode == HttpStatusCode.OK)
                        {
                            // Parsing the body throws on non-JSON text, and that ends in the outer
                            // catch.
                            var jsonObjResponse = JObject.Parse(responseEntityDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            if (statusCode == "0")
                            {
                                // On code "0" the full response text is deserialized into
                                // GetBillResponse.
                                GetBillResponse getBillResponse =
                                    JsonConvert
                                        .DeserializeObject<GetBillResponse>(responseEntityDigitalInvoice);
                                serviceResponse.Message = requestUpdateDigitalInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = getBillResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other code is reported with the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestUpdateDigitalInvoice.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call is GetBill itself, with the same request.
                            serviceResponse = await GetBill(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestUpdateDigitalInvoice);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        /// Fetches a barcode group through the retrieve path, and only result code "0" is treated
        /// as success; a parse failure on the body is not reported separately.
        /// </summary>
        public async Task<ServiceResponse> getBarcodeGroup(GetBarcodeGroupRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The shared client receives the current token before the POST.
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The barcode request is posted to the retrieve path.
                        var requestBarcodeGroupRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var responseEntityBarcodeGroupRetrieve =
                            await requestBarcodeGroupRetrieve.Content.ReadAsStringAsync();

                        if (requestBarcodeGroupRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // If the body cannot be parsed, an empty object is left in place. The
                            // "Body" lookup below then throws, and the outer catch reports the
                            // exception.
                            JObject jsonObjResponse = new JObject();
                            try
                            {
                                // A parse exception is swallowed here, so the failure shows up
                                // only later as an exception from the Body lookup.
                                jsonObjResponse = JObject.Parse(responseEntityBarcodeGroupRetrieve);
                            }
                            catch (Exception)
                            {
                            }

                            // On a parsed body without Body, the lookup yields null and indexing
                            // it throws; the outer catch reports that.
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            if (statusCode == "0")
                            {
                                // The raw text, not the JObject, is deserialized into
                                // GetBarcodeGroupResponse.
                                GetBarcodeGroupResponse getBarcodeGroupResponse =
                                    JsonConvert
                                        .DeserializeObject<GetBarcodeGroupResponse>(
                                            responseEntityBarcodeGroupRetrieve);
                                serviceResponse.Message = requestBarcodeGroupRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getBarcodeGroupResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Codes other than "0" go to PrepareErrorResponse with the parsed
                                // body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestBarcodeGroupRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call goes through getBarcodeGroup again with the same
                            // request.
                            serviceResponse = await getBarcodeGroup(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestBarcodeGroupRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }

        /// <summary>
        /// This uses the same flow as getBarcodeGroup, but success is result code "000" and not
        /// "0".
        /// </summary>
        public async Task<ServiceResponse> GetBoleta(GetBoletaRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The boleta request is posted to the retrieve path.
                        var requestBoletaRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var responseEntityBoletaRetrieve =
                            await requestBoletaRetrieve.Content.ReadAsStringAsync();

                        if (requestBoletaRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // A body that cannot be parsed leaves an empty object. The following
                            // lookup then fails and ends in the outer catch.
                            JObject jsonObjResponse = new JObject();
                            try
                            {
                                // As in getBarcodeGroup, a failed parse is swallowed and the empty
                                // JObject stays in place.
                                jsonObjResponse = JObject.Parse(responseEntityBoletaRetrieve);
                            }
                            catch (Exception)
                            {
                            }

                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // Only "000" is accepted; a reply with "0" goes to the error branch.
                            if (statusCode == "000")
                            {
                                // The full text is deserialized into GetBoletaResponse on success.
                                GetBoletaResponse getBoletaResponse = JsonConvert
                                        .DeserializeObject<GetBoletaResponse>(
                                            responseEntityBoletaRetrieve);
                                serviceResponse.Message = requestBoletaRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = getBoletaResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Other codes are reported with the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestBoletaRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call keeps the "000" rule.
                            serviceResponse = await GetBoleta(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestBoletaRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }
        
        /// <summary>
        ///     Get express invoice response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     GetExpressInvoiceRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetExpressInvoice(object request)
        {
            // Takes the request as object, so any serializable value can be sent, and success
            // depends only on the origin read back from its JSON and the result code.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);

                        // The object is serialized with its runtime type, so its properties decide
                        // the JSON sent.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The express invoice request is posted to the retrieve path.
                        var requestInvoiceRetrive =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var responseEntityDigitalInvoiceDetail =
                            await requestInvoiceRetrive.Content.ReadAsStringAsync();

                        if (requestInvoiceRetrive.StatusCode == HttpStatusCode.OK)
                        {
                            // The origin is read from the serialized request, because the
                            // parameter is typed only as object.
                            JObject jsonObjRequest2 = JObject.Parse(jsonObjRequest);
                            // A serialized request without a Header object makes this lookup
                            // throw, and the outer catch reports it.
                            var origen = Convert.ToString(jsonObjRequest2["Header"]["SistemaOrigen"]);

                            // The response is parsed after the request JSON, so a bad request
                            // shape is reported before a bad response body.
                            JObject jsonObjResponse = JObject.Parse(responseEntityDigitalInvoiceDetail);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();

                            // divide is only set inside the COLSAP branch below, and it decides
                            // which of the two status paths runs.
                            var divide = false;

                            // Only origin "COLSAP" with result code "030" counts as success. Every
                            // other pair goes to PrepareErrorResponse.
                            if (origen == "COLSAP")
                                if (statusCode == "030")
                                {
                                    // For example, origin "COLSAP" with code "030" sets divide,
                                    // while "COLSAP" with "0" or "OH" with "030" leave it false.
                                    divide = true;
                                    var getInvoicesDetailResponse =
                                        JsonConvert.DeserializeObject<GetExpressInvoiceResponse>(
                                            responseEntityDigitalInvoiceDetail);

                                    // ResponseBody is set only on the success path. The status
                                    // fields are filled in below, once divide is known.
                                    serviceResponse.ResponseBody = getInvoicesDetailResponse;
                                }

                            // On success the status fields are set here, after ResponseBody was
                            // filled above.
                            if (divide)
                            {
                                serviceResponse.Message = requestInvoiceRetrive.StatusCode.ToString();
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // On the error path ResponseBody is not set by this method, and
                                // PrepareErrorResponse gets the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestInvoiceRetrive.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The same object is passed again, so the nested call serializes it
                            // and repeats the origin check.
                            serviceResponse = await GetExpressInvoice(request);
                        }
                        else
                        {
                            // The ref overloads change serviceResponse in place, so there is no
                            // assignment here.
                            PrepareHttpError(ref serviceResponse, requestInvoiceRetrive);
                        }
                    }
                }
                else
                {
                    // Offline is handled with the ref form, so the helper changes serviceResponse
                    // directly.
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are also handled with the ref form, and the value returned below is
                // the one it changed.
                PrepareReponseException(ref serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        ///     Update digital invoice response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     UpdateDigitalInvoiceRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> UpdateDigitalInvoice(UpdateDigitalInvoiceRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The client is prepared with this call's token before the update is sent.
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // This POST goes to the update path, unlike the retrieve calls above.
                        var requestUpdateDigitalInvoice =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        // The body is read for every status, but only a 200 body is parsed below.
                        var responseEntityDigitalInvoice =
                            await requestUpdateDigitalInvoice.Content.ReadAsStringAsync();

                        if (requestUpdateDigitalInvoice.StatusCode == HttpStatusCode.OK)
                        {
                            // A non-JSON body throws here and is reported by the outer catch.
                            var jsonObjResponse = JObject.Parse(responseEntityDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // "0" and "SUC001" are both accepted, since different back ends report
                            // success with different codes. "200" is handled the same way below.
                            if (statusCode == "0" || statusCode == "SUC001")
                            {
                                UpdateDigitalInvoiceResponse updateDigitalInvoiceResponse =
                                    JsonConvert
                                        .DeserializeObject<UpdateDigitalInvoiceResponse>(responseEntityDigitalInvoice);
                                serviceResponse.Message = requestUpdateDigitalInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = updateDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "200")
                            {
                                // The "200" branch deserializes into the same
                                // UpdateDigitalInvoiceResponse type and sets the same fields as
                                // the first branch.
                                UpdateDigitalInvoiceResponse updateDigitalInvoiceResponse =
                                    JsonConvert
                                        .DeserializeObject<UpdateDigitalInvoiceResponse>(responseEntityDigitalInvoice);
                                serviceResponse.Message = requestUpdateDigitalInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = updateDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Codes other than "0", "SUC001" and "200" are reported with the
                                // parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestUpdateDigitalInvoice.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call keeps the three accepted codes.
                            serviceResponse = await UpdateDigitalInvoice(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestUpdateDigitalInvoice);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        ///     Update digital invoice response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     UpdateDigitalInvoiceRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> UpdateDigitalInvoiceCL(UpdateDigitalInvoiceRequestCL request)
        {
            // This uses the same update path as UpdateDigitalInvoice, but "200" is not accepted as
            // success here.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The CL update is posted to the update path like UpdateDigitalInvoice.
                        var requestUpdateDigitalInvoice =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        // The body is read before checking the status so it can be parsed on a
                        // 200.
                        var responseEntityDigitalInvoice =
                            await requestUpdateDigitalInvoice.Content.ReadAsStringAsync();

                        if (requestUpdateDigitalInvoice.StatusCode == HttpStatusCode.OK)
                        {
                            var jsonObjResponse = JObject.Parse(responseEntityDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // Only "0" and "SUC001" match; a reply with "200" goes to the error
                            // branch.
                            if (statusCode == "0" || statusCode == "SUC001")
                            {
                                UpdateDigitalInvoiceResponse updateDigitalInvoiceResponse =
                                    JsonConvert
                                        .DeserializeObject<UpdateDigitalInvoiceResponse>(responseEntityDigitalInvoice);
                                serviceResponse.Message = requestUpdateDigitalInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = updateDigitalInvoiceResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Other codes, "200" included, are reported through
                                // PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestUpdateDigitalInvoice.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call is the CL method, so "200" stays unaccepted on the
                            // second attempt.
                            serviceResponse = await UpdateDigitalInvoiceCL(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestUpdateDigitalInvoice);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        ///     Set invoice expiry date response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     SetInvoiceExpiryDateRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> SetInvoiceExpiryDate(SetInvoiceExpiryDateRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The client is prepared with this call's token before the update POST.
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // Setting the expiry date uses the update path. Only result code "0" is
                        // treated as success.
                        var requestSetInvoiceExpiryDateInvoice =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        // The body is read as text first, so it can be parsed and deserialized
                        // from the same string.
                        var responseEntitySetInvoiceExpiryDateInvoice =
                            await requestSetInvoiceExpiryDateInvoice.Content.ReadAsStringAsync();

                        if (requestSetInvoiceExpiryDateInvoice.StatusCode == HttpStatusCode.OK)
                        {
                            // Parsing throws on a non-JSON body, which the outer catch reports.
                            JObject jsonObjResponse = JObject.Parse(responseEntitySetInvoiceExpiryDateInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            if (statusCode == "0")
                            {
                                // The full text is deserialized into SetInvoiceExpiryDateResponse
                                // on code "0".
                                SetInvoiceExpiryDateResponse setInvoiceExpiryDateResponse =
                                    JsonConvert.DeserializeObject<SetInvoiceExpiryDateResponse>(
                                        responseEntitySetInvoiceExpiryDateInvoice);
                                serviceResponse.Message = requestSetInvoiceExpiryDateInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = setInvoiceExpiryDateResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any code other than "0", including the "1" that
                                // GetInvoiceExpiryDate accepts, is an error here.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestSetInvoiceExpiryDateInvoice.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call repeats the update with the same request.
                            serviceResponse = await SetInvoiceExpiryDate(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestSetInvoiceExpiryDateInvoice);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }


        /// <summary>
        ///     Unsubscribe digital invoice response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     UnsubscribeDigitalInvoiceRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> UnsubscribeDigitalInvoice(UnsubscribeDigitalInvoiceRequest request)
        {
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);


                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // Unsubscribing posts to the delete path. "0", "SUC001" and "200" are all
                        // treated as success.
                        var requestUnsubscribeDigitalInvoice =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.DELETE_PATH), content);

                        // The body is read as text before the status check.
                        var responseEntityUnsubscribeDigitalInvoice =
                            await requestUnsubscribeDigitalInvoice.Content.ReadAsStringAsync();

                        if (requestUnsubscribeDigitalInvoice.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonObjResponse = JObject.Parse(responseEntityUnsubscribeDigitalInvoice);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();
                            // "0" and "SUC001" share one branch; "200" has its own branch below
                            // with the same effect.
                            if (statusCode == "0" || statusCode == "SUC001")
                            {
                                // The unsubscribe reply is deserialized into
                                // SetInvoiceExpiryDateResponse, the same type used by
                                // SetInvoiceExpiryDate.
                                SetInvoiceExpiryDateResponse setInvoiceExpiryDateResponse =
                                    JsonConvert.DeserializeObject<SetInvoiceExpiryDateResponse>(
                                        responseEntityUnsubscribeDigitalInvoice);
                                serviceResponse.Message = requestUnsubscribeDigitalInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = setInvoiceExpiryDateResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (statusCode == "200")
                            {
                                SetInvoiceExpiryDateResponse setInvoiceExpiryDateResponse =
                                    JsonConvert.DeserializeObject<SetInvoiceExpiryDateResponse>(
                                        responseEntityUnsubscribeDigitalInvoice);
                                serviceResponse.Message = requestUnsubscribeDigitalInvoice.StatusCode.ToString();
                                serviceResponse.ResponseBody = setInvoiceExpiryDateResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Codes other than "0", "SUC001" and "200" are reported with the
                                // parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestUnsubscribeDigitalInvoice.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call goes through UnsubscribeDigitalInvoice with the same
                            // request.
                            serviceResponse = await UnsubscribeDigitalInvoice(request);
                        }
                        else
                        {
                            serviceResponse =
                                PrepareHttpError(serviceResponse, requestUnsubscribeDigitalInvoice);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exception)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exception);
            }

            return serviceResponse;
        }
        
                
        /// <summary>
        ///     Get Calendar response asynchronously
        /// </summary>
        /// <param name="request">The request model contains the header of type Header and Request body of type
        ///     GetCalendarRequest</param>
        /// <returns>The ServiceResponse</returns>
        public async Task<ServiceResponse> GetCalendar(object request)
        {
            // request is typed as object. It must serialize with Header.SistemaOrigen for the
            // origin check below.
            ServiceResponse serviceResponse = default(ServiceResponse);

            try
            {
                if (GetNetworkStatus())
                {
                    // Writes the runtime type of Instance to standard output; it is the same type
                    // used as the lookup key on the next line.
                    Console.WriteLine(Instance.GetType());
                    ModelEnvironment modelEnvironment =
                        ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);

                        // The object is serialized with its runtime type, and the origin is later
                        // read back from this JSON.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        // The calendar request is posted to the retrieve path.
                        var requestCalendarRetrieve =
                            await HttpClient.PostAsync(
                                getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        var responseEntityCalendar =
                            await requestCalendarRetrieve.Content.ReadAsStringAsync();

                        if (requestCalendarRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonObjRequest2 = JObject.Parse(jsonObjRequest);
                            // If the serialized request has no Header object this lookup throws; a
                            // Header without SistemaOrigen gives an empty string, which fails the
                            // origin check.
                            var origen = Convert.ToString(jsonObjRequest2["Header"]["SistemaOrigen"]);

                            // The response is parsed after the request JSON is read.
                            JObject jsonObjResponse = JObject.Parse(responseEntityCalendar);
                            string statusCode = jsonObjResponse["Body"]["CodigoResultado"].ToString();

                            var divide = false;

                            // Only origin "OH" with result code "000" is accepted. Any other
                            // origin, even one with a success-looking code, produces an error
                            // response.
                            if (origen == "OH" && statusCode == "000")
                            {
                                divide = true;
                                // The full text is deserialized into GetCalendarResponse only when
                                // both origin and code match.
                                var calendarResponse = JsonConvert.DeserializeObject<GetCalendarResponse>(responseEntityCalendar);

                                serviceResponse.ResponseBody = calendarResponse;
                            }

                            // divide is true only after the OH and "000" branch above; every other
                            // pair goes to the error branch.
                            if (divide)
                            {
                                serviceResponse.Message = requestCalendarRetrieve.StatusCode.ToString();
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // On this path ResponseBody is not set by this method, and
                                // PrepareErrorResponse gets the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonObjResponse);
                            }
                        }
                        else if (requestCalendarRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The same object is passed to the nested call, which serializes it
                            // again and repeats the origin check.
                            serviceResponse = await GetCalendar(request);
                        }
                        else
                        {
                            // The ref overloads update serviceResponse in place rather than
                            // returning a new value.
                            PrepareHttpError(ref serviceResponse, requestCalendarRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline is handled with the ref form of the helper, which changes
                    // serviceResponse directly.
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are handled with the ref form as well.
                PrepareReponseException(ref serviceResponse, exception);
            }

            // The value changed in place by the ref helpers, or filled by the success branch, is
            // returned here.
            return serviceResponse;
        }
    }
}
