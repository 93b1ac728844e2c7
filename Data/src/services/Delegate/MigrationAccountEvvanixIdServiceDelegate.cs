using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    public sealed class MigrationAccountEvvanixIdServiceDelegate : ServiceBase<MigrationAccountEvvanixIdServiceDelegate>
    {
        private MigrationAccountEvvanixIdServiceDelegate()
        {
        }

        public async Task<ServiceResponse> NotifyMigrationUser(NotifyUserMigrationRequest request, string EvvanixId)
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
                        PrepareClientUniqueId(token, modelEnvironment);
                        string stringFormat = JsonConvert.SerializeObject(request);
                        var content = new StringContent(stringFormat, Encoding.UTF8, "application/json");
                        var basePath = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.NOTIFY_PATH);

                        var requestClientRetrieve = await HttpClient.PostAsync(basePath + EvvanixId, content);

                        var responseResult = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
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
                            else
                            {
                                var jsonConv = JsonConvert.DeserializeObject<ResponseDTT>(responseResult);
                                serviceResponse.ResponseBody = jsonConv.data;
                                serviceResponse.Message = jsonConv.message;
                                serviceResponse.StatusCode = jsonConv.code;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            var badRequestError = JsonConvert.DeserializeObject<ResponseDTTError>(responseResult);
                            serviceResponse.ResponseBody = badRequestError.errors;
                            serviceResponse.Message = badRequestError.message;
                            serviceResponse.StatusCode = badRequestError.code;
                            serviceResponse.Success = false;
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;

                            //Refresh Session
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await NotifyMigrationUser(request, EvvanixId);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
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

        public async Task<ServiceResponse> MergeAccount(MergeRequest request, string EvvanixId)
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
                        PrepareClientUniqueId(token, modelEnvironment);
                        string stringFormat = JsonConvert.SerializeObject(request);
                        var content = new StringContent(stringFormat, Encoding.UTF8, "application/json");
                        var basePath = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.ASSOCIATE_PATH);

                        var requestClientRetrieve = await HttpClient.PostAsync(basePath + EvvanixId, content);

                        var responseResult = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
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
                            else
                            {
                                var jsonConv = JsonConvert.DeserializeObject<ResponseDTT>(responseResult);
                                serviceResponse.ResponseBody = jsonConv.data;
                                serviceResponse.Message = jsonConv.message;
                                serviceResponse.StatusCode = jsonConv.code;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            var badRequestError = JsonConvert.DeserializeObject<ResponseDTTError>(responseResult);
                            serviceResponse.ResponseBody = badRequestError.errors;
                            serviceResponse.Message = badRequestError.message;
                            serviceResponse.StatusCode = badRequestError.code;
                            serviceResponse.Success = false;
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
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

        public async Task<ServiceResponse> MergeAccountMigrationProcess(MergeMigrationRequest request, string EvvanixId)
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
                        PrepareClientUniqueId(token, modelEnvironment);
                        string stringFormat = JsonConvert.SerializeObject(request);
                        var content = new StringContent(stringFormat, Encoding.UTF8, "application/json");
                        var basePath = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.CREATE_PATH);

                        var requestClientRetrieve = await HttpClient.PostAsync(basePath + EvvanixId, content);

                        var responseResult = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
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
                            else
                            {
                                var jsonConv = JsonConvert.DeserializeObject<ResponseDTT>(responseResult);
                                serviceResponse.ResponseBody = jsonConv.data;
                                serviceResponse.Message = jsonConv.message;
                                serviceResponse.StatusCode = jsonConv.code;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            var badRequestError = JsonConvert.DeserializeObject<ResponseDTTError>(responseResult);
                            serviceResponse.ResponseBody = badRequestError.errors;
                            serviceResponse.Message = badRequestError.message;
                            serviceResponse.StatusCode = badRequestError.code;
                            serviceResponse.Success = false;
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;

                            //Refresh Session
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await MergeAccountMigrationProcess(request, EvvanixId);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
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
    }
}
