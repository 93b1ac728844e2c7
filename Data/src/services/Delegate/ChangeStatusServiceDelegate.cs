/*
 * Posts a status-change request to the UID update endpoint and turns the reply into a
 * ServiceResponse. ChangeStatus checks the network, resolves the environment from the delegate's
 * runtime type through TYPE_SERVICE_UID and SERVICE_URL_UID, gets a token with CallTokenUID, and
 * sends the serialized request. Success is judged from the code and message inside the reply's
 * Body object, not from the HTTP status alone. A 401 triggers one recursive retry guarded by the
 * shared retryingAfterUnauthorized flag, while lost network and exceptions are mapped through
 * MasterBase helpers.
 */
using Data.models.Environment;
using Data.models.Request.User.Update;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Factory;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using static Data.services.Properties.ServicesConstants;

namespace Data.services.Delegate
{
    public sealed class ChangeStatusServiceDelegate : ServiceBase<ChangeStatusServiceDelegate>
    {
        /// <summary>
        /// The private constructor keeps other code from creating instances with new; the method
        /// reaches its environment through the inherited Instance.
        /// </summary>
        private ChangeStatusServiceDelegate() { }

        public async Task<ServiceResponse> ChangeStatus(ChangeStatusRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    var type = Instance.GetType();
                    // Two lookups: the runtime type picks a service key, and that key picks the
                    // UID environment used for both the token and the URL.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    PrepareClient(token);

                    String json = JsonConvert.SerializeObject(request);
                    // The JSON body is labelled text/plain here, whereas the unique-service call
                    // sends application/json.
                    StringContent stringContent = new StringContent(json, Encoding.UTF8, "text/plain");
                    
                    string url = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.UPDATE_PATH);
                    HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(url, stringContent);
                    var content = await requestClientRetrieve.Content.ReadAsStringAsync();

                    if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject body = JObject.Parse(content);


                        // If Body, code or message is missing, the indexer yields null and the
                        // dereference throws, so the reply ends in the exception branch.
                        string code = body["Body"]["code"].ToString();
                        string message = body["Body"]["message"].ToString();

                        // Example: code "200" with message "Status OK" gives Success true; "200"
                        // with "KO" keeps StatusCode 200 but Success false; code "404" gives 20002
                        // whatever the message. OK is tested first, so a message holding both
                        // words counts as success.
                        if (code == "200" && message.Contains("OK"))
                        {
                            serviceResponse.ResponseBody = null;
                            serviceResponse.Message = message;
                            serviceResponse.StatusCode =  200;
                            serviceResponse.Success = true;
                        }
                        else if(code == "200" && message.Contains("KO"))
                        {
                            serviceResponse.ResponseBody = null;
                            serviceResponse.Message = message;
                            serviceResponse.StatusCode = 200;
                            serviceResponse.Success = false;
                        }
                        else
                        {
                            serviceResponse.ResponseBody = null;
                            serviceResponse.Message = message;
                            serviceResponse.StatusCode = 20002;
                            serviceResponse.Success = false;
                        }
                    }
                    else if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        // A 400 reply reuses the 20002 code of an unexpected body code, but its
                        // message stays empty because the body is not read.
                        serviceResponse.ResponseBody = null;
                        serviceResponse.Message = "";
                        serviceResponse.StatusCode = 20002;
                        serviceResponse.Success = false;
                    }
                    else if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // The token is cleared under the "changeStatus" key, not under the type
                        // key that the type lookup above uses; the recursive retry runs only once.
                        ServiceDataManager.tokensServicesUniqueId["changeStatus"] = string.Empty;
                        // The flag is set before recursing so the nested call sees it and sends a
                        // second 401 to PrepareHttpError.
                        retryingAfterUnauthorized.Value = true;
                        serviceResponse = await ChangeStatus(request);
                    }
                    else
                    {
                        // Any other status, a repeated 401 included, is mapped by
                        // PrepareHttpError, whose returned response replaces the current one.
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                }
                else
                {
                    serviceResponse = MasterBase.PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = MasterBase.PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
