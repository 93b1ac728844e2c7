/*
 * Turns a JSON string supplied by the caller into a ServiceResponse that holds a list of Sucursal
 * objects, through a lazily created shared instance. No request is sent; the connectivity check
 * only decides whether the string is parsed at all.
 */
using System;
using System.Collections.Generic;
using Data.services.Result;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Data.models.Response.Maps;

namespace Data.services.Delegate
{

    /// <summary>
    /// Clase que contiene los métodos para realizar las peticiones de sucursales al web service
    /// </summary>
    public class SucursalesServiceDelegate
    {
        #region Instance

        /// <summary>
        /// Instancia de la misma clase
        /// </summary>
        private static SucursalesServiceDelegate instance;

        /// <summary>
        /// Propiedad de instancia de clase
        /// </summary>
        public static SucursalesServiceDelegate Instance
        {
            // Creates the instance on first read and returns the same object afterwards.
            get
            {
                if (instance == null)
                {
                    instance = new SucursalesServiceDelegate();
                }
                return instance;
            }
        }

        #endregion

        /// <summary>
        /// The parameter is JSON text, not an address. An input of "null" yields a null list while
        /// Success is still true.
        /// </summary>
        async public System.Threading.Tasks.Task<ServiceResponse> GetSucursales(string json)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    List<Sucursal> respuesta = JsonConvert.DeserializeObject<List<Sucursal>>(json);
                    serviceResponse.Success = true;
                    serviceResponse.ResponseBody = respuesta;
                    serviceResponse.Message = "sucursales desde JSON assets";
                }
                catch (Exception)
                {
                    // Parses the same string a second time, so input that failed above throws
                    // again here and the exception leaves the method.
                    List<Sucursal> respuesta = JsonConvert.DeserializeObject<List<Sucursal>>(json);
                    serviceResponse.Success = true;
                    serviceResponse.ResponseBody = respuesta;
                    serviceResponse.Message = "sucursales desde JSON assets";
                }
            }
            else
            {
                serviceResponse.Success = false;
                // When offline, ResponseBody holds the integer 1000 rather than a list, so callers
                // should check Success before casting it.
                serviceResponse.ResponseBody = 1000;
                serviceResponse.Message = "Dispositivo sin conexión a internet";
            }
            return serviceResponse;
        }
    }
}
