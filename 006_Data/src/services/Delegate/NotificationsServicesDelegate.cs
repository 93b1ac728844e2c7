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
        private NotificationsServicesDelegate()
        {
        }

        /// <summary>
        /// Lists the notifications of a user ("getNotifications").
        /// </summary>
        public async Task<ServiceResponse> GetNotifications(NotificationsRequest request)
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

                        HttpResponseMessage requestNotificationsRetrieve = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.RETRIEVE_PATH), content);
                        string jsonResponse = await requestNotificationsRetrieve.Content.ReadAsStringAsync();
                        if (requestNotificationsRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                NotificationResponse notificationResponse = JsonConvert.DeserializeObject<NotificationResponse>(jsonResponse);
                                serviceResponse.Message = requestNotificationsRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = notificationResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestNotificationsRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await GetNotifications(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestNotificationsRetrieve);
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
        /// Applies an action (such as "delete") to one notification ("updateNotifications").
        /// </summary>
        public async Task<ServiceResponse> UpdatedNotifications(NotificationsUpdatedRequest request)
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

                        HttpResponseMessage requestNotificationsUpdate = await HttpClient.PostAsync(getURLServices(modelEnvironment, ObjetctModelEnvironment.UPDATE_PATH), content);
                        string jsonResponse = await requestNotificationsUpdate.Content.ReadAsStringAsync();
                        if (requestNotificationsUpdate.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResponseParsed = JObject.Parse(jsonResponse);
                            string codigoResultado = jsonResponseParsed["Body"]["CodigoResultado"].ToString();
                            if (codigoResultado == "0")
                            {
                                NotificationsUpdatedResponse updatedResponse = JsonConvert.DeserializeObject<NotificationsUpdatedResponse>(jsonResponse);
                                serviceResponse.Message = requestNotificationsUpdate.StatusCode.ToString();
                                serviceResponse.ResponseBody = updatedResponse;
                                serviceResponse.StatusCode = 0;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, jsonResponseParsed);
                            }
                        }
                        else if (requestNotificationsUpdate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = await UpdatedNotifications(request);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestNotificationsUpdate);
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
