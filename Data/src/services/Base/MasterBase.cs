/*
 * Builds failure results for service calls and reports network reachability through the
 * connectivity plugin. Callers fill a ServiceResponse with Success false, a message and a status
 * code, either after catching an exception or when the device is offline. Each helper has an older
 * overload that returns the response and a newer one that takes it by ref.
 */
using System;
using System.Net.Http;
using Data.services.Result;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Newtonsoft.Json;

namespace Data.services.Base
{
    public abstract class MasterBase
    {
        public bool GetNetworkStatus()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        [Obsolete("Metodo obsoleto, usar metodo que pasa referencia")]
        static internal ServiceResponse PrepareReponseException(ServiceResponse serviceResponse,
            Exception e)
        {
            serviceResponse.Message = e.Message;
            serviceResponse.ResponseBody = e.InnerException;
            // HttpRequestException gets its own status code, so callers can tell transport
            // failures from any other exception, which gets -999. The inner exception, which may
            // be null, is kept as the body.
            serviceResponse.StatusCode = e.GetType() == typeof(HttpRequestException) ? -888456 : -999;
            serviceResponse.Success = false;

            // Only this overload also checks the inner message for TrustFailure, which gives any
            // exception type the HttpRequestException code.
            if (e.InnerException != null && e.InnerException.Message.Contains("TrustFailure"))
            {
                serviceResponse.StatusCode = -888456;
            }

            return serviceResponse;
        }

        static internal void PrepareReponseException(ref ServiceResponse serviceResponse,
            Exception e)
        {
            serviceResponse.Message = e.Message;
            serviceResponse.ResponseBody = e.InnerException;
            serviceResponse.StatusCode = e.GetType() == typeof(HttpRequestException) ? -888456 : -999;
            serviceResponse.Success = false;
        }

        [Obsolete("Metodo obsoleto, usar metodo que pasa referencia")]
        static internal ServiceResponse PrepareNoInternetResponse(ServiceResponse serviceResponse)
        {
            serviceResponse.Message = "Dispositivo sin conexión a internet";
            serviceResponse.ResponseBody = string.Empty;
            serviceResponse.StatusCode = ResponseStatusCode.Fail;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        static internal void PrepareNoInternetResponse(ref ServiceResponse serviceResponse)
        {
            serviceResponse.Message = "Dispositivo sin conexión a internet";
            serviceResponse.ResponseBody = string.Empty;
            serviceResponse.StatusCode = ResponseStatusCode.Fail;
            serviceResponse.Success = false;
        }
    }
}
