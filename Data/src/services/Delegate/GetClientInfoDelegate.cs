/*
 * Fetches client information from the backend environment mapped to this delegate type and wraps
 * the outcome in a ServiceResponse. GetClientInfo checks the network, obtains a token with
 * CallToken and hands it to PrepareClient. It then posts the request as JSON to the retrieve path
 * and reads Body.CodigoResultado to choose the response type. A 401 clears this type's entry in
 * ServiceDataManager.tokensServices. Network loss and thrown exceptions are turned into responses
 * by MasterBase, so failures come back through the result rather than as exceptions.
 */
using Data.models.Environment;
using Data.models.Request.User.Create;
using Data.models.Response;
using Data.models.Response.ClientInfo;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Factory;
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
    /// <summary>
    /// Fetches client information; CodigoResultado "0" yields a ResponseClientInfo, "2" yields a
    /// generic Response with Success false.
    /// </summary>
    public class GetClientInfoDelegate : ServiceBase<GetClientInfoDelegate>
    {
        /// <summary>
        /// Private, so the class is reached only through the Instance supplied by ServiceBase,
        /// which the lookups below also read.
        /// </summary>
        private GetClientInfoDelegate() { }

        public async Task<ServiceResponse> GetClientInfo(GetClientInfo request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // Two-step lookup: TYPE_SERVICE turns this delegate's runtime type into a
                    // service key, and SERVICE_URL turns that key into the environment whose URL
                    // and token settings the call uses.
                    ModelEnvironment modelEnvironment = SERVICE_URL[TYPE_SERVICE[Instance.GetType()]];
                    var token = await CallToken(modelEnvironment);
                    if (string.IsNullOrEmpty(token))
                    {
                        // Returns the freshly created ServiceResponse untouched, so the caller
                        // sees no message and no status when no token is available.
                        return serviceResponse;
                    }
                    PrepareClient(token);

                    String json = JsonConvert.SerializeObject(request);
                    StringContent stringContent = new StringContent(json, Encoding.UTF8, "application/json");
                    HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContent);
                    var content = await requestClientRetrieve.Content.ReadAsStringAsync();

                    if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject body = JObject.Parse(content);

                        // If Body or CodigoResultado is absent from the reply, ToString is called
                        // on null and throws, and the exception handler builds the result instead
                        // of the branches below.
                        string code = body["Body"]["CodigoResultado"].ToString();
                        string responseMessage = body["Body"]["DescripcionResultado"].ToString();

                        // Any code other than "0" or "2" leaves the response in its default state
                        // even though HTTP returned 200.
                        if (code == "0")
                        {
                            // The whole reply is deserialized, not just Body; Message becomes
                            // "OK", the name of the HTTP status enum value.
                            var deserealizeObject = JsonConvert.DeserializeObject<ResponseClientInfo>(content);
                            serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                            serviceResponse.ResponseBody = deserealizeObject;
                            serviceResponse.StatusCode = ResponseStatusCode.OK;
                            serviceResponse.Success = true;
                        }
                        else if (code == "2")
                        {
                            // The same reply is read as a generic Response, so StatusCode is OK
                            // while Success is false, and callers must check Success rather than
                            // the status.
                            Response deserealizeObject = JsonConvert.DeserializeObject<Response>(content);
                            serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                            serviceResponse.ResponseBody = deserealizeObject;
                            serviceResponse.StatusCode = ResponseStatusCode.OK;
                            serviceResponse.Success = false;
                        }
                    }
                    else if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        // Only clears the cached token; unlike the other delegates it does not
                        // retry, so the caller gets an HTTP error response and the next call fetches
                        // a new token.
                        ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                    else
                    {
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
                // Exceptions from the lookups, the POST, parsing or deserialization all end here
                // and become a response instead of propagating.
                serviceResponse = MasterBase.PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
