/*
 * Builds and sends a fast user registration request. RegistrationFast puts together a Header from
 * this class's own PrepareHeader and a Body holding the user's data plus fixed country, consent
 * and metadata values. It then awaits the registration service delegate's singleton and returns
 * that response unchanged. The header reads the origin system from BusinessDataManager, so
 * SetOriginSystem should run first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bussiness.Caching;
using Bussiness.Properties;
using Data.models.Request;
using Data.models.Request.User.Create.RegistrationFastBody;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using RegistrationFastRequest = Data.models.Request.User.Create.RegistrationFast;

namespace Bussiness.Facade.UserBusinessPartials
{
    public class RegistrationFastBussinessFacade : ServiceBase<RegistrationFastBussinessFacade>
    {
        public RegistrationFastBussinessFacade()
        {

        }

        public async Task<ServiceResponse> RegistrationFast(string email, string password, string name, string lastName, string phoneNumber, string tipoID, string personalId)
        {
            RegistrationFastRequest request = new RegistrationFastRequest();
            Header header = PrepareHeader("registrationFast");
            Body body = PrepareBodyRegistrationFast(email, password, name, lastName, phoneNumber, tipoID, personalId);
            request.Body = body;
            request.Header = header;

            ServiceResponse response = await ServiceBase<RegistrationFastServiceDelegate>.Instance.RegistrationFast(request);
            return response;
        }

        /// <summary>
        /// Unlike the BusinessBase overloads, CodSistema is always "COL" and position is ignored,
        /// so no SYSTEM_CODES entry is needed. FechaHora still has its time forced to midnight.
        /// </summary>
        internal static Header PrepareHeader(string methodName, int position = 0)
        {
            return new Header
            {
                SistemaOrigen = BusinessDataManager.originSystem,
                FechaHora = DateTime.Now.ToString("yyyy-MM-dd") + "T00:00:00",
                Funcionalidad = methodName,
                IdPeticion = BusinessConstants.EvvanixID(),
                CodSistema = "COL"
            };
        }

        private static Body PrepareBodyRegistrationFast(string email, string password, string name, string lastName, string phoneNumber, string tipoID, string personalId)
        {
            List<Attributes> attributes = new List<Attributes>
            {
                new Attributes
                {
                    // The personalId claim joins the ID type and the number with a hyphen; for
                    // example, tipoID "A" and personalId "123" give "A-123".
                    country = "CO",
                    claims = new List<Claims>
                    {
                        new Claims { name = "personalId", value = tipoID + "-" + personalId }
                    }
                }
            };

            // Both consents are sent as already given, with fixed ids, group, language and
            // channel.
            List<Consents> consents = new List<Consents>
            {
                new Consents { id = "62", group = "48", language = "co_ES", given = true, channel = "EVVANIX_APP_COL" },
                new Consents { id = "74", group = "48", language = "co_ES", given = true, channel = "EVVANIX_APP_COL" }
            };

            Metadata metadata = new Metadata
            {
                language = "co_ES",
                processChannel = "EVVANIX_APP_COL"
            };

            // Created in advance so that if the initializer below throws, the catch logs the
            // message and this default Body is returned instead of the exception propagating.
            Body body = new Body();
            try
            {
                body = new Body
                {
                    email = email,
                    password = password,
                    firstName = name,
                    lastName = lastName,
                    countryCode = "CO",
                    phoneNumber = phoneNumber,
                    attributes = attributes,
                    consents = consents,
                    metadata = metadata
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("PrepareBodyNewAccount Exception : " + ex.Message);
            }

            return body;
        }
    }
}
