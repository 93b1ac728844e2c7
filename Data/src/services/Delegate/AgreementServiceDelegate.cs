/*
 * Posts agreement requests (simulation, document retrieval and payment options) as JSON to the
 * service URL registered for this delegate's type, and turns each reply into a ServiceResponse.
 * The methods that talk to the network share the same steps: check the network, get a bearer token
 * through CallToken, call PrepareClient, POST to the retrieve path, then map the HTTP status and
 * the result code in the body. The two GetAgreementSimulation overloads only serialize their
 * request and hand it to CallServiceGetAgreementSimulation. Failures come back through the
 * ServiceBase Prepare helpers rather than as thrown exceptions, because each of these methods
 * catches every exception.
 */
using Data.models.Request.Agreement.Retrieve;
using Data.models.Request.Debt.Retrieve;
using Data.models.Response.Agreement;
using Data.models.Response.Agreement.Retrieve;
using Data.models.Response.Debt.Retrieve;
using Data.models.Environment;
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
using Data.models.Request.Supply.Retrieve;

namespace Data.services.Delegate
{
    public class AgreementServiceDelegate : ServiceBase<AgreementServiceDelegate>
    {
        /// <summary>
        /// Serializes the request with default Newtonsoft settings and passes the JSON on. The
        /// serialized object must carry Header.SistemaOrigen, because the shared method reads it
        /// back to choose how to parse the reply.
        /// </summary>
        public async Task<ServiceResponse> GetAgreementSimulation(AgreementSimulationCL request)
        {
            string jsonObjRequest = JsonConvert.SerializeObject(request);

            ServiceResponse serviceResponse = await CallServiceGetAgreementSimulation(jsonObjRequest);

            return serviceResponse;
        }

        /// <summary>
        /// Behaves like the other overload; the two differ only in the request type that gets
        /// serialized.
        /// </summary>
        public async Task<ServiceResponse> GetAgreementSimulation(GetAgreementSimulationRequestCOLFaro request)
        {
            string jsonObjRequest = JsonConvert.SerializeObject(request);

            ServiceResponse serviceResponse = await CallServiceGetAgreementSimulation(jsonObjRequest);

            return serviceResponse;
        }

        /// <summary>
        /// Método para consumir el servicio que pertenece al caso de uso
        /// </summary>
        public async Task<ServiceResponse> CallServiceGetAgreementSimulation(string jsonObjRequest)
        {
            // Takes JSON that is already serialized, so both overloads can share this method and
            // the 401 retry can resend the same payload unchanged.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // Looks up the environment in two tables keyed by this delegate's runtime
                    // type. A type missing from either table throws, and the catch below turns
                    // that into an exception response.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    // An empty token is reported as no internet rather than as an authorization
                    // failure, and nothing is posted.
                    if (string.IsNullOrEmpty(token))
                    {
                        PrepareNoInternetResponse(ref serviceResponse);
                        return serviceResponse;
                    }

                    PrepareClient(token);

                    var content0 = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                    // The body is read before the status is checked, but only the 200 branch uses
                    // it.
                    var requestRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content0);
                    string resultDataservice = await requestRetrieve.Content.ReadAsStringAsync();

                    if (requestRetrieve.StatusCode == HttpStatusCode.OK)
                    {
                        // Header del request
                        JObject jRequestWithHeader = JObject.Parse(jsonObjRequest);
                        // SistemaOrigen is taken from the request, not from the reply, and it
                        // picks the parsing branch. If the JSON has no Header object, the indexer
                        // chain throws a NullReferenceException, which ends in the catch.
                        string sistemaOrigen = Convert.ToString(jRequestWithHeader["Header"]["SistemaOrigen"]);

                        JObject jResponse = JObject.Parse(resultDataservice);

                        // Every 200 reply must contain Body.CodigoResultado. If it is missing,
                        // ToString is called on null and the call ends in the exception response.
                        string codigoResultado = jResponse["Body"]["CodigoResultado"].ToString();

                        bool isResponseParsed = false;

                        // Example: SistemaOrigen "CH" with CodigoEmpresa "CL13" and
                        // CodigoResultado "0" returns StatusCode OK. With code "5" it returns
                        // StatusCode 1 but still Success true, and both cases carry the Body. A
                        // "CH" reply from another company falls through to the generic result-code
                        // check below.
                        if (sistemaOrigen == "CH")
                        {
                            AgreementResponse<AgreementSimulationResponse> objResponse = JsonConvert.DeserializeObject<AgreementResponse<AgreementSimulationResponse>>(resultDataservice);
                            AgreementSimulationResponseCL objResponseCl = JsonConvert.DeserializeObject<AgreementSimulationResponseCL>(resultDataservice);

                            // A reply with no Body makes this line throw, and the catch turns that
                            // into an exception response.
                            if (objResponseCl.Body.CodigoEmpresa == "CL13")
                            {
                                isResponseParsed = true;
                                string codResultado = objResponseCl?.Body?.CodigoResultado?.ToString();
                                if (codResultado == "0")
                                {
                                    serviceResponse.Message = requestRetrieve.StatusCode.ToString();
                                    serviceResponse.ResponseBody = objResponseCl.Body;
                                    serviceResponse.StatusCode = ResponseStatusCode.OK;
                                    serviceResponse.Success = true;
                                }
                                else
                                {
                                    serviceResponse.Message = requestRetrieve.StatusCode.ToString();
                                    serviceResponse.ResponseBody = objResponseCl.Body;
                                    serviceResponse.StatusCode = 1;
                                    serviceResponse.Success = true;
                                }
                                
                                // Returns early so the shared mapping below cannot overwrite
                                // StatusCode 1 with OK.
                                return serviceResponse;
                            }
                        }
                        else if (sistemaOrigen == "OH" && codigoResultado == "0")
                        {
                            // Origin "OH" is accepted only with result code "0". The body then
                            // holds the whole COL response object, not just its Body.
                            isResponseParsed = true;
                            GetAgreementSimulationResponseCOL objResponse = JsonConvert.DeserializeObject<GetAgreementSimulationResponseCOL>(resultDataservice);

                            serviceResponse.ResponseBody = objResponse;
                        }

                        // This check runs after the origin branches, so a reply coded "OK" or
                        // "ERR000" replaces any COL body set above with the generic
                        // AgreementResponse wrapper.
                        if (codigoResultado == "ERR000" || codigoResultado == "OK")
                        {
                            isResponseParsed = true;
                            AgreementResponse<AgreementSimulationResponse> objResponse = JsonConvert.DeserializeObject<AgreementResponse<AgreementSimulationResponse>>(resultDataservice);

                            serviceResponse.ResponseBody = objResponse;
                        }

                        // Anything not matched above, such as "OH" with a non-zero code, is passed
                        // with the parsed JSON to PrepareErrorResponse.
                        if (isResponseParsed)
                        {
                            serviceResponse.Message = requestRetrieve.StatusCode.ToString();
                            serviceResponse.StatusCode = ResponseStatusCode.OK;
                            serviceResponse.Success = true;
                        }
                        else
                        {
                            serviceResponse = PrepareErrorResponse(serviceResponse, jResponse);
                        }
                    }
                    else if (requestRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                        // Clearing the cached token forces CallToken to fetch a new one on the
                        // retry. The retry happens once; a second 401 is reported as an HTTP error.
                        retryingAfterUnauthorized.Value = true;
                        // The recursive call builds a fresh ServiceResponse, so nothing set on
                        // this one carries over.
                        return await CallServiceGetAgreementSimulation(jsonObjRequest);
                    }
                    else
                    {
                        PrepareHttpError(ref serviceResponse, requestRetrieve);
                    }
                }
                else
                {
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from JSON parsing, a missing dictionary key or the HTTP
                // call, becomes an exception response, so callers see failures only through
                // ServiceResponse.
                PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Uses the same token and POST steps as the simulation call. It parses the reply straight
        /// into AgreementResponse&lt;AgreementDocumentResponse&gt; and does not look at the request
        /// header.
        /// </summary>
        public async Task<ServiceResponse> GetAgreementDocument(AgreementRetrieveRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    if (string.IsNullOrEmpty(token))
                    {
                        PrepareNoInternetResponse(ref serviceResponse);
                        return serviceResponse;
                    }

                    PrepareClient(token);

                    var jsonObjRequest = JsonConvert.SerializeObject(request);

                    var content0 = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                    var requestRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content0);

                    if (requestRetrieve.StatusCode == HttpStatusCode.OK)
                    {
                        // The body is read only for a 200 reply; other statuses are mapped from
                        // the status code alone.
                        string resultDataservice = await requestRetrieve.Content.ReadAsStringAsync();
                        AgreementResponse<AgreementDocumentResponse> objResponse = JsonConvert.DeserializeObject
                            <AgreementResponse<AgreementDocumentResponse>>(resultDataservice);

                        // Because of the null-conditional access, a reply with no Body gives a
                        // null code, which takes the failure branch instead of throwing.
                        string codigoResultado = objResponse?.Body?.CodigoResultado;

                        // Unlike the simulation call, a code that does not match here sets Success
                        // false along with StatusCode 1, while still returning the parsed object
                        // as ResponseBody.
                        if (codigoResultado == "OK" || codigoResultado == "ERR000")
                        {
                            serviceResponse.Message = requestRetrieve.StatusCode.ToString();
                            serviceResponse.ResponseBody = objResponse;
                            serviceResponse.StatusCode = ResponseStatusCode.OK;
                            serviceResponse.Success = true;
                        }
                        else
                        {
                            serviceResponse.Message = requestRetrieve.StatusCode.ToString();
                            serviceResponse.ResponseBody = objResponse;
                            serviceResponse.StatusCode = 1;
                            serviceResponse.Success = false;
                        }
                    }
                    else if (requestRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        // The token is cleared but the call is not retried, so the caller gets an
                        // HTTP error ServiceResponse back and has to call again.
                        ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                        PrepareHttpError(ref serviceResponse, requestRetrieve);
                    }
                    else
                    {
                        PrepareHttpError(ref serviceResponse, requestRetrieve);
                    }
                }
                else
                {
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Fetches the agreement options, with the same one-time 401 retry as the simulation call.
        /// </summary>
        public async Task<ServiceResponse> GetOptionsAgreement(OptionsAgreementRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];

                    string token = await CallToken(modelEnvironment);

                    // With no token, this returns the response as first constructed, with none of
                    // the Prepare helpers applied.
                    if (string.IsNullOrEmpty(token))
                        return serviceResponse;

                    PrepareClient(token);

                    var jsonObjRequest = JsonConvert.SerializeObject(request);

                    var content0 = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                    var response = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content0);

                    string jsonResponse = await response.Content.ReadAsStringAsync();

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jResponse = JObject.Parse(jsonResponse);

                        OptionsAgreementResponse result = JsonConvert.DeserializeObject<OptionsAgreementResponse>(jsonResponse);

                        // Only Body is returned, and its DescripcionResultado becomes the message.
                        // StatusCode holds the numeric HTTP code, which is 200 here. A reply
                        // without Body throws and is caught.
                        serviceResponse.ResponseBody = result.Body;
                        serviceResponse.Message = result.Body.DescripcionResultado;
                        serviceResponse.StatusCode = (int)response.StatusCode;
                        serviceResponse.Success = true;
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;

                        // Same single retry as the simulation call: a second 401 is reported as
                        // an HTTP error.
                        retryingAfterUnauthorized.Value = true;
                        // Passes the original request object, which is serialized again for the
                        // retry.
                        return await GetOptionsAgreement(request);
                    }
                    else
                    {
                        // Covers every other status, including a 401 that arrives once the retry
                        // flag is already set.
                        PrepareHttpError(ref serviceResponse, response);
                    }
                }
                else
                {
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
