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

                        HttpResponseMessage requestCaseRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        string jsonResponse = await requestCaseRetrieve.Content.ReadAsStringAsync();
                        if (requestCaseRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                CaseRetrieveResponse caseRetrieveResponse = JsonConvert.DeserializeObject<CaseRetrieveResponse>(jsonResponse);
                                serviceResponse.Message = requestCaseRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = caseRetrieveResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestCaseRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await GetRequest(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCaseRetrieve);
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
        /// Creates a case ("newRequest"). The reply carries the new case number in
        /// Body.NumeroCaso.
        /// </summary>
        public async Task<ServiceResponse> NewRequest(NewCaseRequest request)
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

                        HttpResponseMessage requestCaseCreate = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        string jsonResponse = await requestCaseCreate.Content.ReadAsStringAsync();
                        if (requestCaseCreate.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                NewRequestResponse newRequestResponse = JsonConvert.DeserializeObject<NewRequestResponse>(jsonResponse);
                                serviceResponse.Message = requestCaseCreate.StatusCode.ToString();
                                serviceResponse.ResponseBody = newRequestResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestCaseCreate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await NewRequest(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCaseCreate);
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
        /// Reports a power failure ("newRequestEmergencies"). Result codes "2" to "5" are outcomes
        /// the summary screen shows: they come back unsuccessful, with the code as StatusCode and
        /// the parsed reply as ResponseBody, since the report screen reads its Body for them too.
        /// </summary>
        public async Task<ServiceResponse> NewRequestEmergencies(NewCaseRequest request)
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

                        HttpResponseMessage requestCaseCreate = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        string jsonResponse = await requestCaseCreate.Content.ReadAsStringAsync();
                        if (requestCaseCreate.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                NewRequestEmergenciesResponse emergenciesResponse = JsonConvert.DeserializeObject<NewRequestEmergenciesResponse>(jsonResponse);
                                serviceResponse.Message = requestCaseCreate.StatusCode.ToString();
                                serviceResponse.ResponseBody = emergenciesResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else if (codigoResultado == "2" || codigoResultado == "3" || codigoResultado == "4" || codigoResultado == "5")
                            {
                                NewRequestEmergenciesResponse emergenciesResponse = JsonConvert.DeserializeObject<NewRequestEmergenciesResponse>(jsonResponse);
                                serviceResponse.Message = codigoResultado;
                                serviceResponse.ResponseBody = emergenciesResponse;
                                serviceResponse.StatusCode = Convert.ToInt32(codigoResultado);
                                serviceResponse.Success = false;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestCaseCreate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await NewRequestEmergencies(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCaseCreate);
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
        /// Creates a street-lighting case ("newRequest" with the street-lighting body). The reply
        /// has the same shape as NewRequest's.
        /// </summary>
        public async Task<ServiceResponse> NewRequestStreetLighting(NewCaseStreetLightingRequest request)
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

                        HttpResponseMessage requestCaseCreate = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        string jsonResponse = await requestCaseCreate.Content.ReadAsStringAsync();
                        if (requestCaseCreate.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                NewRequestResponse newRequestResponse = JsonConvert.DeserializeObject<NewRequestResponse>(jsonResponse);
                                serviceResponse.Message = requestCaseCreate.StatusCode.ToString();
                                serviceResponse.ResponseBody = newRequestResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestCaseCreate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await NewRequestStreetLighting(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCaseCreate);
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
        /// Sends a meter reading ("newMeterReading"). No caller reads more of the reply than the
        /// result, so it is parsed into the plain envelope.
        /// </summary>
        public async Task<ServiceResponse> newMeterReading(MeterReadingRequest request)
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

                        HttpResponseMessage requestMeterReading = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.CREATE_PATH), content);
                        string jsonResponse = await requestMeterReading.Content.ReadAsStringAsync();
                        if (requestMeterReading.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                Data.models.Response.Response meterReadingResponse = JsonConvert.DeserializeObject<Data.models.Response.Response>(jsonResponse);
                                serviceResponse.Message = requestMeterReading.StatusCode.ToString();
                                serviceResponse.ResponseBody = meterReadingResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestMeterReading.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await newMeterReading(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestMeterReading);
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
        /// Changes the state of a case ("updateRequest") on the update path. The reply is parsed
        /// into the plain envelope.
        /// </summary>
        public async Task<ServiceResponse> SendDistributedGenerationInfo(CaseUpdateRequest request)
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

                        HttpResponseMessage requestCaseUpdate = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), content);
                        string jsonResponse = await requestCaseUpdate.Content.ReadAsStringAsync();
                        if (requestCaseUpdate.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                Data.models.Response.Response caseUpdateResponse = JsonConvert.DeserializeObject<Data.models.Response.Response>(jsonResponse);
                                serviceResponse.Message = requestCaseUpdate.StatusCode.ToString();
                                serviceResponse.ResponseBody = caseUpdateResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestCaseUpdate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await SendDistributedGenerationInfo(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCaseUpdate);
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
