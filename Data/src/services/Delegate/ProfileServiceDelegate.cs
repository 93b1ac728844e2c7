using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.services.Base;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Data.models.Request;
using Data.models.Request.User.Create;
using Data.models.Response;
using Data.models.Response.User.Create;
using Newtonsoft.Json.Linq;
using Data.services.Caching;
using System.Web;
using System.Net.Http.Headers;

namespace Data.services.Delegate
{
    public sealed class ProfileServiceDelegate : ServiceBase<ProfileServiceDelegate>
    {
        private ProfileServiceDelegate()
        {
        }

        public async Task<ServiceResponse> SearchAccountInfo(GetUserAccountsRequest request, string country, string key = "")
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var className = Instance.GetType();
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token;
                    var resultAuth = await CallTokenUID(modelEnvironment);
                    token = resultAuth;

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientExtraHeader(token, "country", country, modelEnvironment);
                        var basePath = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.RETRIEVE_PATH);

                        HttpResponseMessage requestNewRequest;
                        if (request.username == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?personalId=" + EncryptAndEncode(request.personalId, country, key, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncode(request.personalIdCountry, country, key, modelEnvironment));
                            }
                            
                        }
                        else if (request.personalId == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + HttpUtility.UrlEncode(request.username));
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + HttpUtility.UrlEncode(request.username));
                            }
                        }
                        else
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                        }

                        var responseResult = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject result = JObject.Parse(responseResult);
                            var code = result["code"].ToString();
                            if (code == "200")
                            {
                                var jsonConv = JsonConvert.DeserializeObject<ResponseDTT>(responseResult);
                                serviceResponse.ResponseBody = jsonConv.data;
                                serviceResponse.Message = jsonConv.message;
                                serviceResponse.StatusCode = jsonConv.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.BadRequest)
                        {
                            var badRequestError = JsonConvert.DeserializeObject<ResponseDTTError>(responseResult);
                            serviceResponse.ResponseBody = badRequestError.errors;
                            serviceResponse.Message = badRequestError.message;
                            serviceResponse.StatusCode = badRequestError.code;
                            serviceResponse.Success = false;
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServicesUniqueId["profile"] = string.Empty;

                            //Refresh Session
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await SearchAccountInfo(request, country, key);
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
            catch (Exception e)
            {
#if DEBUG
                Console.WriteLine(e.ToString());
#endif
                serviceResponse = PrepareReponseException(serviceResponse, e);
            }

            return serviceResponse;
        }

        public async Task<ServiceResponse> SearchAccountInfoForBrazilRegions(GetUserAccountsRequest request, string country, string region)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var className = Instance.GetType();
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token;
                    var resultAuth = await CallTokenUID(modelEnvironment);
                    token = resultAuth;

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientExtraHeader(token, "country", country, modelEnvironment);
                        var basePath = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.RETRIEVE_PATH);

                        HttpResponseMessage requestNewRequest;
                        if (request.username == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?personalId=" + EncryptAndEncodeForBrazilRegions(request.personalId, region, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncodeForBrazilRegions(request.personalIdCountry, region, modelEnvironment));
                            }

                        }
                        else if (request.personalId == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + HttpUtility.UrlEncode(request.username));
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + EncryptAndEncodeForBrazilRegions(request.username, region, modelEnvironment));
                            }
                        }
                        else
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(basePath + "?username=" + EncryptAndEncodeForBrazilRegions(request.username, region, modelEnvironment) + "&personalId=" + EncryptAndEncodeForBrazilRegions(request.personalId, region, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncodeForBrazilRegions(request.personalIdCountry, region, modelEnvironment));
                            }
                        }

                        var responseResult = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject result = JObject.Parse(responseResult);
                            var code = result["code"].ToString();
                            if (code == "200")
                            {
                                var jsonConv = JsonConvert.DeserializeObject<ResponseDTT>(responseResult);
                                serviceResponse.ResponseBody = jsonConv.data;
                                serviceResponse.Message = jsonConv.message;
                                serviceResponse.StatusCode = jsonConv.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.BadRequest)
                        {
                            var badRequestError = JsonConvert.DeserializeObject<ResponseDTTError>(responseResult);
                            serviceResponse.ResponseBody = badRequestError.errors;
                            serviceResponse.Message = badRequestError.message;
                            serviceResponse.StatusCode = badRequestError.code;
                            serviceResponse.Success = false;
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServicesUniqueId["profile"] = string.Empty;

                            //Refresh Session
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await SearchAccountInfoForBrazilRegions(request, country, region);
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
            catch (Exception e)
            {
#if DEBUG
                Console.WriteLine(e.ToString());
#endif
                serviceResponse = PrepareReponseException(serviceResponse, e);
            }

            return serviceResponse;
        }

        public async Task<ServiceResponse> GetCheckUsername(string personalId, string personalIdCountry, string username)
        {

            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var className = Instance.GetType();
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token2;
                    var resultAuth = await CallTokenUID(modelEnvironment);
                    token2 = resultAuth;

                    if (!string.IsNullOrEmpty(token2))
                    {
                        PrepareClientUniqueId(token2, modelEnvironment);
                        var basePAth = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.CHECK_ACCOUNT_PATH);
                        var requestNewRequest = await HttpClient.GetAsync(basePAth + "?personalId=" + personalId + "&personalIdCountry=" + personalIdCountry + "&username=" + username);

                        var responseResult = await requestNewRequest.Content.ReadAsStringAsync();
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject result = JObject.Parse(responseResult);
                            var code = result["code"].ToString();
                            if (code == "200")
                            {
                                var jsonConv = JsonConvert.DeserializeObject<ResponseDTT>(responseResult);
                                serviceResponse.ResponseBody = jsonConv.data;
                                serviceResponse.Message = jsonConv.message;
                                serviceResponse.StatusCode = jsonConv.code;
                                serviceResponse.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.BadRequest)
                        {
                            var badRequestError = JsonConvert.DeserializeObject<ResponseDTTError>(responseResult);
                            serviceResponse.ResponseBody = badRequestError.errors;
                            serviceResponse.Message = badRequestError.message;
                            serviceResponse.StatusCode = badRequestError.code;
                            serviceResponse.Success = false;
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestNewRequest);
                        }
                    }
                }
                else
                {
                    PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception e)
            {
                PrepareReponseException(ref serviceResponse, e);
            }
            return serviceResponse;
        }
    }
}
