/*
 * Refreshes locally stored user data from the remote facades. Both profile methods read the first
 * UserSession from Realm, request the profile with its stored credentials and, on success, save
 * the session again with the returned profile body. AssignGetProfile discards the outcome, while
 * AssignGetProfileResponse reports it. GetNotification clears the stored notifications and refills
 * them from the notification service inside one Realm write.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Response.Notification;
using Data.models.Session;
using Data.services.Result;
using Realms;

namespace Bussiness.LoadData
{
    public class LoadUserBusinessFacade : BusinessBase<LoadUserBusinessFacade>
    {

        /// <summary>
        /// This method is to assign username profile
        /// </summary>
        /// <returns>The async.</returns>
        public async Task AssignGetProfile()
        {
            // Only the first stored session is used, and with none nothing is requested. A failed
            // profile call is ignored and leaves the stored session as it was.
            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                ServiceResponse serviceProfileResponse = await UserBusinessFacade.Instance.GetProfile(userSession.Username, userSession.Password);
                if (serviceProfileResponse.Success)
                {

                    // The cast expects a successful GetProfile response to carry a
                    // GetProfileResponse body. The session is saved with an empty string as the
                    // last argument.
                    Data.models.Response.User.Retrieve.GetProfileResponse profileResponse = (Data.models.Response.User.Retrieve.GetProfileResponse)serviceProfileResponse.ResponseBody;
                    ValidationUtility.SaveUserSession(userSession.Username, userSession.Password, profileResponse.Body, "");
                }
            }

        }

        /// <summary>
        /// On success this returns the service response itself. On failure it returns a new
        /// response carrying only Success false and the service's StatusCode. With no stored
        /// session it returns Success false and StatusCode -999.
        /// </summary>
        public async Task<ServiceResponse> AssignGetProfileResponse()
        {
            var response = new ServiceResponse();

            UserSession userSession = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            if (userSession != null)
            {
                ServiceResponse serviceProfileResponse = await UserBusinessFacade.Instance.GetProfile(userSession.Username, userSession.Password);
                if (serviceProfileResponse.Success)
                {

                    Data.models.Response.User.Retrieve.GetProfileResponse profileResponse = (Data.models.Response.User.Retrieve.GetProfileResponse)serviceProfileResponse.ResponseBody;
                    ValidationUtility.SaveUserSession(userSession.Username, userSession.Password, profileResponse.Body, "");
                    response = serviceProfileResponse;
                }
                else
                {
                    response.Success = false;
                    response.StatusCode = serviceProfileResponse.StatusCode;

                }
            }
            else
            {
                response.Success = false;
                response.StatusCode = -999; 
            }


            return response;
        }

        /// <summary>
        /// This method is to get the current notifications and it stores locally 
        /// </summary>
        /// <returns>The notification.</returns>
        /// <param name="username">Username.</param>
        public async Task<ServiceResponse> GetNotification(string username)
        {
            var response = new ServiceResponse();

            // A null username returns a default ServiceResponse without touching local data.
            if (username != null)
            {
                // The stored notifications are cleared before the request, so a failed request
                // leaves them cleared and returns a default response instead of the service's.
                ValidationUtility.DeleteListNotification();

                ServiceResponse serviceResponse = await NotificationBusinessFacade.Instance.GetNotifications(username);

                if (serviceResponse.Success)
                {

                    NotificationResponse notificationResponse = (NotificationResponse)serviceResponse.ResponseBody;

                    if (notificationResponse.Body.Notificaciones != null && notificationResponse.Body.Notificaciones.Count > 0)
                    {
                       var realmListNotifications =  DataManager.RealmInstance.All<ListNotifications>().ToList();

                        // All items are added in one write transaction, so they are committed
                        // together.
                        DataManager.RealmInstance.Write(() => 
                        {
                            foreach (var item in notificationResponse.Body.Notificaciones)
                            {
                                ListNotifications listNotifications = new ListNotifications
                                {
                                    Asunto = item.Asunto,
                                    FechaEnvio = item.FechaEnvio,
                                    TipoNotificacion = item.TipoNotificacion,
                                    Mensaje = item.Mensaje,
                                    IdNotificacion = item.IdNotificacion,
                                    Estado = item.Estado,
                                };
      
                                DataManager.RealmInstance.Add(listNotifications);
                            }
                        });

                    }

                    // A null or empty notification list still returns the successful service
                    // response, with nothing written.
                    response = serviceResponse;

                }
            }


            return response;
        }
    }
}
