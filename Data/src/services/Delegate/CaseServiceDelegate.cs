using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Case.Create;
using Data.models.Request.Case.Retrieve;
using Data.models.Request.Case.Update;
using Data.models.Response.Case.Create;
using Data.models.Response.Case.Retrieve;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    /// <summary>
    /// Cases (customer requests) of the ESB family: every operation posts the {Header, Body}
    /// envelope built by CaseBusinessFacade, and the backend tells them apart by
    /// Header.Funcionalidad. Success is Body.CodigoResultado "0".
    /// </summary>
    public sealed class CaseServiceDelegate : ServiceBase<CaseServiceDelegate>
    {
        private CaseServiceDelegate()
        {
        }

        /// <summary>
        /// Looks up the requests of a supply or user ("getRequests", or "newRequest" from
        /// RetrieveRequest) on the retrieve path.
        /// </summary>
        public async Task<ServiceResponse> GetRequest(CaseRetrieveRequest request)
        {
            return await PostCase<CaseRetrieveResponse>(request, ObjetctModelEnvironment.RETRIEVE_PATH, () => GetRequest(request));
        }

        /// <summary>
        /// Creates a case ("newRequest"). The reply carries the new case number in
        /// Body.NumeroCaso.
        /// </summary>
        public async Task<ServiceResponse> NewRequest(NewCaseRequest request)
        {
            return await PostCase<NewRequestResponse>(request, ObjetctModelEnvironment.CREATE_PATH, () => NewRequest(request));
        }

        /// <summary>
        /// Reports a power failure ("newRequestEmergencies"). Result codes "2" to "5" are outcomes
        /// the summary screen shows: they come back unsuccessful, with the code as StatusCode and
        /// the parsed reply as ResponseBody, since the report screen reads its Body for them too.
        /// </summary>
        public async Task<ServiceResponse> NewRequestEmergencies(NewCaseRequest request)
        {
            return await PostCase<NewRequestEmergenciesResponse>(request, ObjetctModelEnvironment.CREATE_PATH, () => NewRequestEmergencies(request), "2", "3", "4", "5");
        }

        /// <summary>
        /// Creates a street-lighting case ("newRequest" with the street-lighting body). The reply
        /// has the same shape as NewRequest's.
        /// </summary>
        public async Task<ServiceResponse> NewRequestStreetLighting(NewCaseStreetLightingRequest request)
        {
            return await PostCase<NewRequestResponse>(request, ObjetctModelEnvironment.CREATE_PATH, () => NewRequestStreetLighting(request));
        }

        /// <summary>
        /// Sends a meter reading ("newMeterReading"). No caller reads more of the reply than the
        /// result, so it is parsed into the plain envelope.
        /// </summary>
        public async Task<ServiceResponse> newMeterReading(MeterReadingRequest request)
        {
            return await PostCase<Data.models.Response.Response>(request, ObjetctModelEnvironment.CREATE_PATH, () => newMeterReading(request));
        }

        /// <summary>
        /// Changes the state of a case ("updateRequest") on the update path. The reply is parsed
        /// into the plain envelope.
        /// </summary>
        public async Task<ServiceResponse> SendDistributedGenerationInfo(CaseUpdateRequest request)
        {
            return await PostCase<Data.models.Response.Response>(request, ObjetctModelEnvironment.UPDATE_PATH, () => SendDistributedGenerationInfo(request));
        }

        /// <summary>
        /// Posts the envelope to the path. Body.CodigoResultado "0" is success, with the reply
        /// parsed as T; one of the outcome codes comes back unsuccessful, with the code as
        /// StatusCode and the reply parsed as T too. A refused token is cleared and the call runs
        /// again once through retry.
        /// </summary>
        private async Task<ServiceResponse> PostCase<T>(object request, ObjetctModelEnvironment path, Func<Task<ServiceResponse>> retry, params string[] outcomeCodes)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string token = await CallToken(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestCase = await HttpClient.PostAsync(getURLServices(modelEnvironment, path), content);
                        string jsonResponse = await requestCase.Content.ReadAsStringAsync();
                        if (requestCase.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                serviceResponse.Message = requestCase.StatusCode.ToString();
                                serviceResponse.ResponseBody = JsonConvert.DeserializeObject<T>(jsonResponse);
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (Array.IndexOf(outcomeCodes, codigoResultado) >= 0)
                            {
                                serviceResponse.Message = codigoResultado;
                                serviceResponse.ResponseBody = JsonConvert.DeserializeObject<T>(jsonResponse);
                                serviceResponse.StatusCode = Convert.ToInt32(codigoResultado);
                                serviceResponse.Success = false;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestCase.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await retry();
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCase);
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
    }
}
