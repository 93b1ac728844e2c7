using Data.models.Environment;
using Data.models.Request.Product;
using Data.models.Request.User.Create;
using Data.models.Response.Product;
using Data.models.Response.Product.DPP;
using Data.models.Response.User.Create;
using Data.services.Base;
using Data.services.Caching;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Data.services.Delegate
{
    /// <summary>
    /// Clase encargada de consumir el ws de registro de OTP a través de los servicios REST
    /// </summary>
    public sealed class RegisterOTPServiceDelegate : ServiceBase<RegisterOTPServiceDelegate>
    {
        /// <summary>
        /// Error code and text the send endpoint returns when too many codes have been requested;
        /// both must match exactly before the generic user-facing message replaces the server text.
        /// </summary>
        private const string TooManyMessagesCode = "40301";
        private const string TooManyMessagesText = "Too many message count";
        private const string ServiceUnavailableMessage = "El servicio de envío de códigos de verificación no está disponible en este momento, inténtalo de nuevo más tarde.";

        private RegisterOTPServiceDelegate() { }

        /// <summary>
        /// Método que empaqueta la llamada al servicio rest encargado de enviar el código OTP
        /// </summary>
        /// <param name="request">Objeto tipo SendOTPBody con la información del OTP</param>
        /// <returns>Objeto de tipo ServiceResponse con la información del resultado del envío del OTP. Campo Success esta en true cuando la operación se completa correctamente</returns>
        public async Task<ServiceResponse> SendOTP(SendOTPBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // The environment is looked up by this class's type, so the type must be
                    // registered in TYPE_SERVICE_UID and its key in SERVICE_URL_UID, or the lookup
                    // throws and the catch turns it into an exception response.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    // The retry delegate calls this public method again, so a refused token is
                    // cleared and the whole send, including the network check, runs once more.
                    serviceResponse = await PostSendOTP(serviceResponse, modelEnvironment, request, () => SendOTP(request));
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Método que empaqueta la llamada al servicio rest encargado de enviar el código OTP usando el entorno de servicio indicado por su identificador
        /// </summary>
        /// <param name="request">Objeto tipo SendOTPBody con la información del OTP</param>
        /// <returns>Objeto de tipo ServiceResponse con la información del resultado del envío del OTP. Campo Success esta en true cuando la operación se completa correctamente</returns>
        public async Task<ServiceResponse> SendOTPKeyId(SendOTPBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // Environment key fixed at 12 instead of being resolved from the class type;
                    // SERVICE_URL_UID must contain this key.
                    int serviceKeyId = 12;
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[serviceKeyId];
                    // Retries through SendOTPKeyId so a refused token repeats the call against the
                    // same environment key.
                    serviceResponse = await PostSendOTP(serviceResponse, modelEnvironment, request, () => SendOTPKeyId(request));
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Método que empaqueta la llamada al servicio rest encargado de verificar la OTP especificada
        /// </summary>
        /// <param name="request">Objeto tipo VerifyOTPBody con la información del OTP</param>
        /// <returns>Objeto de tipo ServiceResponse con la información del resultado de la verificación del OTP. Campo Success esta en true cuando la operación se completa correctamente</returns>
        public async Task<ServiceResponse> VerifyOTP(VerifyOTPBody request)
        {
            // Success on this verify route requires the body code "200".
            return await PostVerifyOTP(request, "200", () => VerifyOTP(request));
        }

        /// <summary>
        /// Método que empaqueta la llamada al servicio rest encargado de verificar la OTP especificada
        /// </summary>
        /// <param name="request">Objeto tipo VerifyOTPBody con la información del OTP</param>
        /// <returns>Objeto de tipo ServiceResponse con la información del resultado de la verificación del OTP. Campo Success esta en true cuando la operación se completa correctamente</returns>
        public async Task<ServiceResponse> VerifyOTP_PE(VerifyOTPBody request)
        {
            // Success on this verify route requires the body code "20000"; every other code, apart
            // from 20001 and 20002, is reported as 20002.
            return await PostVerifyOTP(request, "20000", () => VerifyOTP_PE(request));
        }

        private async Task<ServiceResponse> PostSendOTP(ServiceResponse serviceResponse, ModelEnvironmentUID modelEnvironment, SendOTPBody request, Func<Task<ServiceResponse>> retry)
        {
            string token = await CallTokenUID(modelEnvironment);
            // An empty token returns the caller's response untouched, with Success left at its
            // default, and no HTTP call is made.
            if (string.IsNullOrEmpty(token))
            {
                return serviceResponse;
            }

            PrepareClientUniqueId(token, modelEnvironment);
            StringContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.REQUEST_PATH), content);
            string body = await response.Content.ReadAsStringAsync();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // Success is decided by the "code" field of the body, not by the HTTP status, so
                // an HTTP 200 whose body code is not "200" still fails.
                string code = JObject.Parse(body)["code"].ToString();
                ResponseDTT result = JsonConvert.DeserializeObject<ResponseDTT>(body);
                serviceResponse.ResponseBody = result.data;
                serviceResponse.Message = result.message;
                serviceResponse.StatusCode = result.code;
                serviceResponse.Success = code == "200";
            }
            else if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                ResponseDTTError error = JsonConvert.DeserializeObject<ResponseDTTError>(body);
                serviceResponse.ResponseBody = error.errors;
                serviceResponse.Message = error.message;
                serviceResponse.StatusCode = error.code;
                serviceResponse.Success = false;
            }
            else if (response.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
            {
                // Clearing the cached "registration" token forces CallTokenUID to request a new
                // one on the retry. Only one retry is made; a second 401 is handled below like any
                // other status.
                ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                retryingAfterUnauthorized.Value = true;
                serviceResponse = await retry();
            }
            else
            {
                // Other statuses are expected to carry a JSON body with "code" and "message"; a
                // non-JSON body or a missing field throws, and the caller's catch turns that into
                // an exception response.
                JObject json = JObject.Parse(body);
                string code = json["code"].ToString();
                string message = json["message"].ToString();
                if (code == TooManyMessagesCode && message == TooManyMessagesText)
                {
                    ResponseDTTError error = JsonConvert.DeserializeObject<ResponseDTTError>(body);
                    serviceResponse.ResponseBody = error.errors;
                    serviceResponse.Message = ServiceUnavailableMessage;
                    // Fixed to 40301 so callers can detect the rate limit without reading the
                    // message text.
                    serviceResponse.StatusCode = 40301;
                    serviceResponse.Success = false;
                }
                else
                {
                    serviceResponse = PrepareHttpError(serviceResponse, response);
                }
            }

            return serviceResponse;
        }

        private async Task<ServiceResponse> PostVerifyOTP(VerifyOTPBody request, string successCode, Func<Task<ServiceResponse>> retry)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token = await CallTokenUID(modelEnvironment);
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);
                        StringContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                        HttpResponseMessage response = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.VERIFY_PATH), content);
                        string body = await response.Content.ReadAsStringAsync();

                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            string code = JObject.Parse(body)["code"].ToString();
                            ResponseDTT result = JsonConvert.DeserializeObject<ResponseDTT>(body);
                            serviceResponse.ResponseBody = result.data;
                            serviceResponse.Message = result.message;
                            // 20001 and 20002 pass through as rejection codes; any other
                            // unexpected code is collapsed to 20002 so callers only ever see those
                            // two failure values.
                            if (code == successCode)
                            {
                                serviceResponse.StatusCode = result.code;
                                serviceResponse.Success = true;
                            }
                            else if (code == "20002" || code == "20001")
                            {
                                serviceResponse.StatusCode = result.code;
                                serviceResponse.Success = false;
                            }
                            else
                            {
                                serviceResponse.StatusCode = 20002;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.BadRequest)
                        {
                            ResponseDTTError error = JsonConvert.DeserializeObject<ResponseDTTError>(body);
                            serviceResponse.ResponseBody = error.errors;
                            serviceResponse.Message = error.message;
                            // A bad request is reported as 20002, the same value used for a
                            // rejected code.
                            serviceResponse.StatusCode = 20002;
                            serviceResponse.Success = false;
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Same token reset and single retry as for sending; the retry
                            // re-enters the public verify method that was called.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            serviceResponse = await retry();
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, response);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }
    }
}
