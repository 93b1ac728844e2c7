/*
 * Fetches stored messages for a functionality and message type from the Firebase messaging
 * delegate after the usual country-parameter check. The country comes from
 * BusinessDataManager.country, not from the caller.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Caching;
using Bussiness.Properties;
using Data.services.Base;
using Data.services.Delegate.Messaging;
using Data.services.Result;

namespace Bussiness.Facade
{
    public class MessagesBusinessFacade : BusinessBase<MessagesBusinessFacade>
    {

        /// <summary>
        /// Private constructor, so code outside this class cannot create instances with new.
        /// </summary>
        private MessagesBusinessFacade()
        {
        }

        public async Task<ServiceResponse> GetMessages(String funcionality,string messageType)
        {
            var mandatoryParams = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (mandatoryParams)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            // Arguments go in a different order from this method's parameters: country first, then
            // messageType, then funcionality.
            var getMessagesResponse = await MessagingBase<FirebaseMessagingDelegate>.Instance.ObtainMessages(
                BusinessDataManager.country,
                messageType,
                funcionality);

            response = getMessagesResponse;

            return response;
        }
    }
}
