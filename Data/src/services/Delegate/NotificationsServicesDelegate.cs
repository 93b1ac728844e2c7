/*
 * Posts notification requests to the backend and wraps each reply in a ServiceResponse. Both
 * public calls pass their request, a path and a lambda that calls themselves again to
 * PostNotifications. PostNotifications checks the network, gets a token for this service type and
 * posts the serialized envelope. It then sorts the reply into success, backend error, a single
 * retry after a refused token, or HTTP error. The cached tokens in ServiceDataManager and the
 * retryingAfterUnauthorized flag are the state shared between the first call and its retry.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Data.models.Environment;
using Data.models.Request.Notification;
using Data.models.Response.Notification;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Data.services.Delegate
{
    /// <summary>
    /// The user's notifications (ESB family): the {Header, Body} envelope built by
    /// NotificationBusinessFacade, told apart by Header.Funcionalidad. Success is
    /// Body.CodigoResultado "0".
    /// </summary>
    public sealed class NotificationsServicesDelegate : ServiceBase<NotificationsServicesDelegate>
    {
        /// <summary>
        /// Private, so callers reach the delegate through the base class's Instance, which the code
        /// below also uses for its type lookups.
        /// </summary>
        private NotificationsServicesDelegate()
        {
        }

        /// <summary>
        /// Lists the notifications of a user ("getNotifications").
        /// </summary>
        public async Task<ServiceResponse> GetNotifications(NotificationsRequest request)
        {
            // Passing a lambda that calls this method lets PostNotifications repeat this exact
            // call after clearing a refused token.
            return await PostNotifications<NotificationResponse>(request, ObjetctModelEnvironment.RETRIEVE_PATH, () => GetNotifications(request));
        }

        /// <summary>
        /// Applies an action (such as "delete") to one notification ("updateNotifications").
        /// </summary>
        public async Task<ServiceResponse> UpdatedNotifications(NotificationsUpdatedRequest request)
        {
            // Uses the update path; on success the reply is parsed as
            // NotificationsUpdatedResponse.
            return await PostNotifications<NotificationsUpdatedResponse>(request, ObjetctModelEnvironment.UPDATE_PATH, () => UpdatedNotifications(request));
        }

        /// <summary>
        /// Posts the envelope to the path; Body.CodigoResultado "0" is success, with the reply
        /// parsed as T. A refused token is cleared and the call runs again once through retry.
        /// </summary>
        private async Task<ServiceResponse> PostNotifications<T>(object request, ObjetctModelEnvironment path, Func<Task<ServiceResponse>> retry)
        {
            // If the token below comes back null or empty, this fresh response is returned
            // unchanged, with nothing set on it.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                // Without network, no token is requested and no request is sent.
                if (GetNetworkStatus())
                {
                    // Two lookups: the delegate's runtime type maps to a service kind, and that
                    // kind maps to the environment used for the token and the URL.
                    ModelEnvironment modelEnvironment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    // A null or empty token skips the post entirely; otherwise PrepareClient
                    // applies it before HttpClient is used.
                    string token = await CallToken(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        // The whole envelope object is serialized as is, so its property names
                        // become the JSON keys.
                        string jsonObjRequest = JsonConvert.SerializeObject(request);
                        StringContent content = new StringContent(jsonObjRequest, Encoding.UTF8, "application/json");

                        HttpResponseMessage requestNotifications = await HttpClient.PostAsync(getURLServices(modelEnvironment, path), content);
                        // The body is read for every status, though only the OK branch parses it.
                        string jsonResponse = await requestNotifications.Content.ReadAsStringAsync();
                        if (requestNotifications.StatusCode == HttpStatusCode.OK)
                        {
                            // A reply that is not JSON, or that has no Body object, throws here or
                            // on the next line and ends in the catch block.
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            // ToString gives the token's text, so a numeric 0 and the string "0"
                            // both match the check below.
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                // Message holds the HTTP status name "OK", not the backend's
                                // description.
                                serviceResponse.Message = requestNotifications.StatusCode.ToString();
                                // The full reply text, Header and Body, is parsed again as T; the
                                // JObject above serves only for the code check.
                                serviceResponse.ResponseBody = JsonConvert.DeserializeObject<T>(jsonResponse);
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other code, for example "1", goes to the shared error
                                // builder along with the parsed reply.
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestNotifications.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Empties this service type's cached token so that CallToken in the
                            // retried call does not pick up the refused one from the cache.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // Set before retrying: if the retried call also gets a 401, the guard
                            // above is false and it falls through to PrepareHttpError, so there is
                            // at most one retry.
                            retryingAfterUnauthorized.Value = true;
                            // The retried call's result replaces this response entirely.
                            serviceResponse = await retry();
                        }
                        else
                        {
                            // Any other status, including a second 401, becomes an HTTP error
                            // response.
                            PrepareHttpError(ref serviceResponse, requestNotifications);
                        }
                    }
                }
                else
                {
                    // Fills the no-network response; nothing is posted.
                    MasterBase.PrepareNoInternetResponse(ref serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Parse failures, missing keys and exceptions from the post or the retry all end
                // here and become an error response instead of propagating.
                MasterBase.PrepareReponseException(ref serviceResponse, ex);
            }
            // Every path returns a response; callers check Success rather than catching
            // exceptions.
            return serviceResponse;
        }
    }
}
