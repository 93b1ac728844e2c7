/*
 * Sends a notification email request to a remote service and turns the outcome into a
 * ServiceResponse. The call first checks the network, resolves the environment for this service
 * type, and obtains a token through CallToken. It then prepares the shared HttpClient and POSTs
 * the request as JSON to the retrieve path. The request succeeds only when the HTTP status is 200
 * and Body.CodigoResultado in the reply is "200". Every other outcome, including thrown
 * exceptions, is handed to the base-class error helpers, so the method returns a response and does
 * not throw.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Notification;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    public class EmailServicesDelegate:ServiceBase<EmailServicesDelegate>
    {
        public EmailServicesDelegate()
        {
        }

        public async Task<ServiceResponse> SendNotificationEmail(NotificationEmailRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // Two lookups: the runtime type of Instance selects a service key in
                    // TYPE_SERVICE, and that key selects the environment in SERVICE_URL.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string serviceToken;
                    string token = await CallToken(modelEnvironment);
                    serviceToken = token;
                    // When no token comes back, nothing is sent and the default ServiceResponse is
                    // returned untouched.
                    if (!string.IsNullOrEmpty(serviceToken))
                    {
                        // PrepareClient must run before PostAsync so the shared client carries
                        // this token.
                        PrepareClient(serviceToken);
                        var jsonObjRequest = JsonConvert.SerializeObject(request);
                        Console.WriteLine("Objeto " + jsonObjRequest);
                        var stringContent = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        var requestSendEmailRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), stringContent);
                        string jResponse;
                        string jsonResponse = await requestSendEmailRetrieve.Content.ReadAsStringAsync();
                        jResponse = jsonResponse;
                        if (requestSendEmailRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jResponse);
                            // The null-conditional guards only CodigoResultado; a reply without
                            // Body throws here and reaches the catch below.
                            string responseCodeResult = jsonResponseParsed["Body"]["CodigoResultado"]?.ToString();
                            // This is a string comparison, so a JSON number 200 also matches,
                            // because ToString yields "200".
                            if (responseCodeResult == "200")
                            {
                                var debtResponse = JsonConvert.DeserializeObject<Data.models.Response.Notification.NotificationEmailResponse>(jResponse);
                                serviceResponse.Message = requestSendEmailRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = debtResponse;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // HTTP 200 with a different result code counts as a business error
                                // built from the parsed body.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestSendEmailRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // On 401 the token is cleared without a retry, and an HTTP error
                            // response is returned.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, requestSendEmailRetrieve);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestSendEmailRetrieve);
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
                // Any failure in the steps above, such as the network, JSON parsing or a lookup,
                // becomes an exception response here.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            return serviceResponse;
        }
    }
}
