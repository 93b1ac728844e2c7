/*
 * Builds self-reading service requests and hands them to SelfReadingServiceDelegate.Instance. Each
 * request method first calls ValidateCountryParams; when it reports true, the method returns a
 * failed ServiceResponse with the minimal-params message and sends nothing. Otherwise it pairs the
 * caller's body with a header from PrepareHeader and awaits the delegate. refreshTokenID stands
 * apart: it refreshes the session through UserBusinessFacade and writes the new tokens through
 * ValidationUtility. GetUriTaskImage and ProcessAlImage reformat the header timestamp, and
 * PostAlTask writes a user name into the body before sending.
 */
using System;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Properties;
using Common.functions;
using Common.functions.Security;
using Data.models.Request;
using Data.models.Request.SelfReading;
using Data.models.Request.SelfReading.GetUriTaskImage;
using Data.models.Request.SelfReading.PostAlTask;
using Data.models.Request.SelfReading.ProcessAlImage;
using Data.models.Request.SelfReading.UploadImage;
using Data.models.Response.User.Create;
using Data.models.Session;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Newtonsoft.Json;
using Xamarin.Essentials;
namespace Bussiness.Facade
{
    /// <summary>
    /// Facade over SelfReadingServiceDelegate. Every call uses the "IENETQUA" origin, and the
    /// constructor sets the shared delegate's SSL values.
    /// </summary>
    public class SelfReadingBussinesFacade : BusinessBase<SelfReadingBussinesFacade>
    {
        public SelfReadingBussinesFacade()
        {
            // Set SSL Values
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // On iOS the key list read by SecurityHelper is handed to the delegate.
                var domainList = SecurityHelper.ReadAllKeys();
                SelfReadingServiceDelegate.Instance.SetSSLValues(domainList);
            }
            else
            {
                // Other platforms pass null instead of a key list.
                SelfReadingServiceDelegate.Instance.SetSSLValues(null);
            }
        }
        /// <summary>
        /// Returns an empty string when the user is null or the refresh fails, so callers must
        /// check for it. The stored refresh and id tokens are updated only on success.
        /// </summary>
        public async Task<String> refreshTokenID(UserSession user)
        {
            string tokenID = string.Empty;
            if (user != null)
            {
                // The country code is always "CO", whatever the session's own country.
                var respuesta = await UserBusinessFacade.Instance.RefreshToken(user, "CO");
                if (respuesta.Success)
                {
                    // The response body is re-serialized so it can be read back as DataSession
                    // whatever its runtime type.
                    string data = JsonConvert.SerializeObject(respuesta.ResponseBody);
                    // Both tokens are read from the same deserialized response. The refresh token
                    // is stored before the id token.
                    var dataSession = JsonConvert.DeserializeObject<DataSession>(data);
                    ValidationUtility.UpdateRefreshToken(dataSession.refresh_token);
                    ValidationUtility.UpdateTokenId(dataSession.id_token);

                    tokenID = dataSession.id_token;
                }
            }
            return tokenID;
        }

        public async Task<ServiceResponse> GetALTasks(BodyGetALTaskRequest body)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }
            // Header
            var getALTasksRequest = new GetALTasksRequest();

            // This two-argument PrepareHeader overload takes no version number, unlike the
            // versioned headers built in the payment facades.
            var headerRequest = PrepareHeader("Getaltasks", "IENETQUA");

            // The caller's body object is attached as it is, with no checks or copying.
            getALTasksRequest.Body = body;
            getALTasksRequest.Header = headerRequest;

            // The delegate's ServiceResponse is returned unchanged, so callers inspect Success
            // themselves.
            var response = await SelfReadingServiceDelegate.Instance.GetALTasks(getALTasksRequest);
            return response;
        }
        public async Task<ServiceResponse> GetUriTaskImage(BodyGetUriTaskImageRequest body)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }

            // Header
            var getUriTaskImage = new GetUriTaskImageRequest();

            // The header is built before its timestamp is reformatted just below.
            var headerRequest = PrepareHeader("GetTempUriTaskImages", "IENETQUA");

            // Replacing the space with "T" turns, for example, "2020-01-02 10:00:00" into
            // "2020-01-02T10:00:00", which these image endpoints use. The other self-reading calls
            // keep the space.
            headerRequest.FechaHora = headerRequest.FechaHora.Replace(" ", "T");

            // The header must be rewritten before this request is sent, since the delegate reads
            // FechaHora from this same object.
            getUriTaskImage.Body = body;
            getUriTaskImage.Header = headerRequest;

            var response = await SelfReadingServiceDelegate.Instance.GetUriTaskImage(getUriTaskImage);

            return response;
        }
        public async Task<ServiceResponse> UploadImage(BodyUploadImageRequest body)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }

            // Header
            var uploadImage = new UploadImageRequest();

            // The upload header is sent with the timestamp exactly as PrepareHeader formatted it.
            var headerRequest = PrepareHeader("PutUploadImage", "IENETQUA");

            uploadImage.Body = body;
            uploadImage.Header = headerRequest;

            var response = await SelfReadingServiceDelegate.Instance.UploadImage(uploadImage);

            return response;
        }
        public async Task<ServiceResponse> ProcessAlImage(BodyProcessAlImageRequest body)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }

            // Header
            var processAlImage = new ProcessAlImageRequest();

            var headerRequest = PrepareHeader("PutProcessImages", "IENETQUA");

            // FechaHora must be non-null here, or Replace throws before any request is sent.
            headerRequest.FechaHora = headerRequest.FechaHora.Replace(" ", "T");

            processAlImage.Body = body;
            processAlImage.Header = headerRequest;

            var response = await SelfReadingServiceDelegate.Instance.ProcessAlImage(processAlImage);

            return response;
        }
        public async Task<ServiceResponse> PostAlTask(BodyPostAlTaskRequest body)
        {
            if (ValidateCountryParams())
            {
                return new ServiceResponse
                {
                    Success = false,
                    Message = BusinessConstants.ERROR_MINIMAL_PARAMS
                };
            }

            // Header
            var processAlImage = new PostAlTaskRequest();

            // The operation name "PostMultipleExecute" is sent in the header, while the delegate
            // call below is PostALTask.
            var headerRequest = PrepareHeader("PostMultipleExecute", "IENETQUA");

            // Only the first task entry gets the user name, and an empty AlTaskExecDTO throws
            // here. This also changes the caller's body.
            body.AlTaskExecDTO[0].userName = Bussiness.Properties.BusinessConstants.EvvanixID();

            processAlImage.Body = body;
            processAlImage.Header = headerRequest;

            // The response is returned directly, so a failed post is not retried.
            var response = await SelfReadingServiceDelegate.Instance.PostALTask(processAlImage);

            return response;
        }


    }
}
