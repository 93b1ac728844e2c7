/*
 * Gets and updates a user's notifications through the shared NotificationsServicesDelegate. Each
 * public method calls ValidateCountryParams and returns an ERROR_MINIMAL_PARAMS failure, without
 * any request, when it yields true. Otherwise it pairs a PrepareHeader header naming the remote
 * operation with a body that carries the username as IdCliente and a freshly computed evvanix ID.
 * The constructor first sets the delegate's SSL values, from the iOS key chain or to null on other
 * platforms.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Properties;
using Data.models.Request;
using Data.models.Request.Notification;
using Data.services.Result;
using Data.services.Base;
using Data.services.Delegate;
using Common.functions.Security;
using Xamarin.Essentials;
using static Data.models.Security.SSLPinningKeys;

namespace Bussiness.Facade
{
    public class NotificationBusinessFacade: BusinessBase<NotificationBusinessFacade>
    {

        /// <summary>
        /// Runs on every construction and sets SSL values on the shared
        /// NotificationsServicesDelegate.Instance, the same setup the invoice facade performs on
        /// its own delegate.
        /// </summary>
        public NotificationBusinessFacade()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var codeSigningKeyChain = SecurityHelper.ReadAllKeys();
                NotificationsServicesDelegate.Instance.SetSSLValues(codeSigningKeyChain);
            }
            else
            {
                NotificationsServicesDelegate.Instance.SetSSLValues(null);
            }
        }

        /// <summary>
        /// Llama al servicio de getNotifications para obtener las notificaciones
        /// </summary>
        public async Task<ServiceResponse> GetNotifications(string username)
        {
            // A true result stops the method before any request object is built.
            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }
            NotificationsRequest request = new NotificationsRequest();

            Header headerRequest = PrepareHeader("getNotifications");

            NotificationsBody bodyRequest = PrepareBodyNotifications(username);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // The delegate's response is returned unchanged; exceptions are not caught here and
            // reach the awaiting caller.
            var getNotificationsResponse = await NotificationsServicesDelegate.Instance.GetNotifications(request);
            response = getNotificationsResponse;

            return response;
        }

        /// <summary>
        /// Metodo que prepara el body para la petición de obtener las notificaciones.
        /// </summary>
        private NotificationsBody PrepareBodyNotifications(string username)
        {
            // The username is sent under the field name IdCliente, and the evvanix ID is computed
            // anew for this body.
            var body = new NotificationsBody
            {
                IdCliente = username,
                evvanixID = BusinessConstants.EvvanixID()
            };
            return body;
        }

        /// <summary>
        /// LLama al servicio de updateNotifications para la actualizar la notificación obtenida
        /// </summary>
        public async Task<ServiceResponse> UpdatedNotification(string idNotification, string action, string username)
        {
            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }
            NotificationsUpdatedRequest request = new NotificationsUpdatedRequest();

            Header headerRequest = PrepareHeader("updateNotifications");

            // The notification id and action are passed through unchecked; action is stored as
            // Accion and the username as IdCliente.
            NotificationsUpdatedBody bodyRequest = PrepareBodyUpdatedNotifications(idNotification,action, username);

            request.Body = bodyRequest;
            request.Header = headerRequest;

            // As with GetNotifications, the result is returned as received and exceptions
            // propagate.
            var getUpdatedNotificationResponse = await NotificationsServicesDelegate.Instance.UpdatedNotifications(request);
            response = getUpdatedNotificationResponse;
            return response;
        }

        /// <summary>
        /// Método que prepara el body para la petición de actualizar la notificación obtenida.
        /// </summary>
        private NotificationsUpdatedBody PrepareBodyUpdatedNotifications(string idNotification, string action, string username)
        {
            var body = new NotificationsUpdatedBody
            {
                IdNotificacion = idNotification,
                Accion = action,
                IdCliente = username,
                evvanixID = BusinessConstants.EvvanixID()
            };
            return body;
        }
    }
}
