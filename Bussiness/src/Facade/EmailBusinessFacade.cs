/*
 * Sends a notification email through EmailServicesDelegate. It overwrites the sender address on
 * the caller's body and wraps that body in a request. The request header is built locally rather
 * than with PrepareHeader. Constructing the facade sets the delegate's SSL values per platform.
 */
using Bussiness.Base;
using Bussiness.Caching;
using Bussiness.Properties;
using Common.functions;
using Common.functions.Security;
using Data.models.Request;
using Data.models.Request.Notification;
using Data.services.Base;
using Data.services.Delegate;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Bussiness.Facade
{
    public class EmailBusinessFacade : BusinessBase<EmailBusinessFacade>
    {
        public EmailBusinessFacade()
        {
            if(DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var domainList = SecurityHelper.ReadAllKeys();
                EmailServicesDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                EmailServicesDelegate.Instance.SetSSLValues(null);
            }
        }

        /// <summary>
        /// Does not return the delegate's response, so callers can only await completion and cannot
        /// inspect the outcome.
        /// </summary>
        public async Task SendNotificationEmail(NotificationsEmailBodyRequest request)
        {
            // Any FromAddress supplied by the caller is replaced with a fixed sender before the
            // email is built.
            request.FromAddress = "servicio@empresa.example";
            
            var email = new NotificationEmailRequest
            {
                Header = PrepareHeaderEmail(),
                Body = request
            };
            await EmailServicesDelegate.Instance.SendNotificationEmail(email);
        }

        private Header PrepareHeaderEmail()
        {
            // Each header gets a fresh uppercase GUID as its request id and a timestamp taken from
            // the device's local clock, with "T" and "Z" written as literal characters in the
            // format string. The functionality is set to "email", the system code to "MAIL", and
            // the origin system is read from BusinessDataManager.originSystem.
            return new Header
            {
                IdPeticion = Guid.NewGuid().ToString().ToUpper(),
                FechaHora = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                Funcionalidad = "email",
                CodSistema = "MAIL",
                SistemaOrigen = BusinessDataManager.originSystem
            };
        }
    }
}
