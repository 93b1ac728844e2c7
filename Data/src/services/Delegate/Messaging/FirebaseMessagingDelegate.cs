/*
 * Reads the string values stored under one country/type/functionality node of a Firebase Realtime
 * Database and returns them as a key-to-value dictionary in a ServiceResponse. The single method
 * checks connectivity first, queries through the FirebaseClient inherited from MessagingBase, and
 * turns the no-network case and any thrown exception into responses through the base helpers, so
 * callers get a ServiceResponse rather than an exception.
 */
using Data.services.Base;
using Data.services.Result;
using Firebase.Database.Query;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Data.services.Delegate.Messaging
{
    /// <summary>
    /// Clase encargada de consumir los servicios Firebase.
    /// </summary>
    public sealed class FirebaseMessagingDelegate : MessagingBase<FirebaseMessagingDelegate>
    {

        /// <summary>
        /// Método que empaqueta la obtención de la lista de mensajes en firebase, filtrados por pais,tipo y funcionalidad
        /// </summary>
        /// <param name="country">pais</param>
        /// <param name="typeMessage">tipo de mensaje</param>
        /// <param name="funcionality">funcionalidad asociada al mensaje</param>
        /// <returns>Objeto de tipo ServiceResponse </returns>
        public async Task<ServiceResponse> ObtainMessages(string country, string typeMessage, string funcionality)
        {
            Dictionary<string, string> messages = new Dictionary<string, string>();
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // Builds the path one segment per argument, e.g. "ES", "error", "login" reads
                    // the children of ES/error/login, and deserializes each child value as a
                    // string.
                    var response = await FirebaseClient
                      .Child(country)
                      .Child(typeMessage)
                      .Child(funcionality)
                      .OnceAsync<string>();

                    // An empty node counts as a failure rather than an empty dictionary; the
                    // message names the three path parts that were queried.
                    if (response.Any())
                    {
                        foreach (var data in response)
                        {
                            // Child keys become dictionary keys; Add would throw on a repeated
                            // key, which the catch below turns into an exception response.
                            messages.Add(data.Key, data.Object);
                        }
                        serviceResponse.Message = "OK";
                        serviceResponse.ResponseBody = messages;
                        serviceResponse.StatusCode = ResponseStatusCode.OK;
                        serviceResponse.Success = true;
                    }
                    else
                    {
                        serviceResponse.Message = "NOK";
                        serviceResponse.ResponseBody = "No existen mensajes parametrizados para la consulta realizada :  - " + country + " - " + typeMessage + " - " + funcionality;
                        serviceResponse.StatusCode = ResponseStatusCode.Fail;
                        serviceResponse.Success = false;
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
