/*
 * Sends JSON POST requests to a self-reading web service through one shared instance and reports
 * every outcome as a ServiceResponse. Each public method checks connectivity, looks up the
 * environment metadata for this class's Type, obtains a JWT through CallTokenSelfReading, and runs
 * PrepareClient with it on the base class's shared HttpClient. It then posts the serialized
 * request to one endpoint path and deserializes a 200 body into that endpoint's response type. A
 * 401 empties the token cached under this Type in ServiceDataManager.tokensServices, and
 * exceptions are turned into responses by the catch block.
 */
using Data.models.Environment;
using Data.models.Request.SelfReading;
using Data.models.Request.SelfReading.GetUriTaskImage;
using Data.models.Request.SelfReading.UploadImage;
using Data.models.Request.SelfReading.ProcessAlImage;
using Data.models.Request.SelfReading.PostAlTask;
using Data.models.Response.SelfReading;
using Data.models.Response.SelfReading.GetUriTaskImage;
using Data.models.Response.SelfReading.UploadImage;
using Data.models.Response.SelfReading.ProcessAlImage;
using Data.models.Response.SelfReading.PostAlTask;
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
    /// Clase que contiene los métodos para realizar las peticiones de actividades al web service en self-reading
    /// </summary>
    public class SelfReadingServiceDelegate : ServiceBase<SelfReadingServiceDelegate>
    {
        #region Instance and Constructor

        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance creates the
        /// object.
        /// </summary>
        private static SelfReadingServiceDelegate instance;

        /// <summary>
        /// The constructor is public, so separate objects can still be created, but every method
        /// keys its lookups on Instance.GetType(), which is this same Type either way.
        /// </summary>
        public SelfReadingServiceDelegate()
        {

        }
        #endregion

        #region Property

        /// <summary>
        /// Posts the request to the GET1_PATH endpoint and, on HTTP 200, returns Success true with
        /// a GetALTasksResponse as ResponseBody. The other four methods repeat this flow and differ
        /// only in the path and the response type.
        /// </summary>
        async public Task<ServiceResponse> GetALTasks(GetALTasksRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                // Without network the request is never built, and PrepareNoInternetResponse fills
                // in the result instead.
                if (GetNetworkStatus())
                {
                    // Two lookups in sequence: TYPE_SERVICE maps this class's Type to a key, and
                    // SERVICE_URL_SELFREADING maps that key to the metadata. A missing key throws
                    // KeyNotFoundException, which the catch block turns into an error response.
                    ModelEnvironmentSelfReading metadataServiceObject = ServicesConstants.SERVICE_URL_SELFREADING[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenJWT = await CallTokenSelfReading(metadataServiceObject);
                    // With a null or empty token the HTTP call is skipped, and serviceResponse is
                    // returned as constructed, with none of its fields set by this method.
                    if (!string.IsNullOrEmpty(tokenJWT))
                    {
                        // Runs before PostAsync so the shared HttpClient is configured with this
                        // call's token when the request is sent.
                        PrepareClient(tokenJWT);
                        string jsonString = JsonConvert.SerializeObject(request);

                        // The body is sent as UTF-8 text with the application/json content type.
                        var contentParameters = new StringContent(jsonString, Encoding.UTF8, "application/json");

                        // getURLServicesSelfReading builds the full address from the environment
                        // metadata and GET1_PATH.
                        HttpResponseMessage requestCall = await HttpClient.PostAsync(getURLServicesSelfReading(metadataServiceObject, ObjetctModelEnvironmentSelfReading.GET1_PATH), contentParameters);

                        // The body is read for every status code, but only the 200 branch parses
                        // it.
                        string result = await requestCall.Content.ReadAsStringAsync();

                        // Only exactly 200 counts as success: a 201 or 204 falls through to the
                        // final else and is reported as an HTTP error.
                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // JObject.Parse throws when the body is not a JSON object, such as an
                            // array or an empty string. A 200 response like that therefore ends in
                            // the catch block instead of as a success.
                            JObject resultObject = JObject.Parse(result);
                            // Under Newtonsoft's default settings, properties that are absent from
                            // the JSON keep their default values in the typed response.
                            GetALTasksResponse res = JsonConvert.DeserializeObject<GetALTasksResponse>(result);
                                // Message holds the enum name of the status, which is "OK" for a
                                // 200.
                                serviceResponse.Message = requestCall.StatusCode.ToString();
                                serviceResponse.ResponseBody = res;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Clearing the cached token forces the next call to fetch a new one.
                            // The response is then prepared as an HTTP error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // No retry happens within this call; the caller receives the 401 as an
                            // error response.
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
                        }
                        else
                        {
                            // Every other status, including other 2xx codes and server errors, is
                            // turned into an error response built from the HTTP message.
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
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
                // Failures in the lookups, the token fetch, the network call or the parsing all
                // end here, so the method reports them through ServiceResponse instead of throwing
                // them to the caller.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow as GetALTasks against the GET2_PATH endpoint, returning a
        /// GetUriTaskImageResponse as ResponseBody on 200.
        /// </summary>
        async public Task<ServiceResponse> GetUriTaskImage(GetUriTaskImageRequest request)//POST
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentSelfReading metadataServiceObject = ServicesConstants.SERVICE_URL_SELFREADING[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    // A token is requested on every call; whether CallTokenSelfReading reuses a
                    // cached one is decided inside it.
                    string tokenJWT = await CallTokenSelfReading(metadataServiceObject);
                    if (!string.IsNullOrEmpty(tokenJWT))
                    {
                        PrepareClient(tokenJWT);
                        string jsonString = JsonConvert.SerializeObject(request);

                        var contentParameters = new StringContent(jsonString, Encoding.UTF8, "application/json");
                        // Only the path constant differs from the other methods; the JSON body is
                        // built the same way.
                        HttpResponseMessage requestCall = await HttpClient.PostAsync(getURLServicesSelfReading(metadataServiceObject, ObjetctModelEnvironmentSelfReading.GET2_PATH), contentParameters);

                        string result = await requestCall.Content.ReadAsStringAsync();

                        // The same 200-only rule applies here, and the Unauthorized branch below
                        // also clears the cached token.
                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // A body that is not a JSON object throws here and is reported through
                            // the catch block.
                            JObject resultObject = JObject.Parse(result);
                    
                                GetUriTaskImageResponse res = JsonConvert.DeserializeObject<GetUriTaskImageResponse>(result);
                                serviceResponse.Message = requestCall.StatusCode.ToString();
                                serviceResponse.ResponseBody = res;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The entry is keyed by this class's Type, so all five methods share
                            // it and a 401 from any of them affects the others' next token
                            // request.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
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

        /// <summary>
        /// Sends the request as JSON to the PUT1_PATH endpoint, still using POST, and returns an
        /// UploadimageResponse on 200.
        /// </summary>
        async public Task<ServiceResponse> UploadImage(UploadImageRequest request)//POST
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentSelfReading metadataServiceObject = ServicesConstants.SERVICE_URL_SELFREADING[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenJWT = await CallTokenSelfReading(metadataServiceObject);
                    if (!string.IsNullOrEmpty(tokenJWT))
                    {
                        PrepareClient(tokenJWT);
                        // The whole request object is serialized; a null request becomes the JSON
                        // literal null.
                        string jsonString = JsonConvert.SerializeObject(request);

                        var contentParameters = new StringContent(jsonString, Encoding.UTF8, "application/json");
                        HttpResponseMessage requestCall = await HttpClient.PostAsync(getURLServicesSelfReading(metadataServiceObject, ObjetctModelEnvironmentSelfReading.PUT1_PATH), contentParameters);

                        string result = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            // A body that is not a JSON object throws here, before the typed
                            // response is built.
                            JObject resultObject = JObject.Parse(result);
                
                                UploadimageResponse res = JsonConvert.DeserializeObject<UploadimageResponse>(result);
                                serviceResponse.Message = requestCall.StatusCode.ToString();
                                serviceResponse.ResponseBody = res;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The token is cleared before the error response is built, so the 401
                            // still reaches the caller as an error.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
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
                // As in the other methods, the exception is reported through the response rather
                // than rethrown.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the PUT2_PATH endpoint, again with POST, and returns a ProcessAlImageResponse
        /// as ResponseBody on 200.
        /// </summary>
        async public Task<ServiceResponse> ProcessAlImage(ProcessAlImageRequest request)//POST
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentSelfReading metadataServiceObject = ServicesConstants.SERVICE_URL_SELFREADING[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenJWT = await CallTokenSelfReading(metadataServiceObject);
                    if (!string.IsNullOrEmpty(tokenJWT))
                    {
                        PrepareClient(tokenJWT);
                        string jsonString = JsonConvert.SerializeObject(request);

                        var contentParameters = new StringContent(jsonString, Encoding.UTF8, "application/json");
                        // The address combines the same environment metadata with PUT2_PATH.
                        HttpResponseMessage requestCall = await HttpClient.PostAsync(getURLServicesSelfReading(metadataServiceObject, ObjetctModelEnvironmentSelfReading.PUT2_PATH), contentParameters);

                        string result = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            JObject resultObject = JObject.Parse(result);

                                // Runs only after the JObject.Parse check above has succeeded on
                                // the same string.
                                ProcessAlImageResponse res = JsonConvert.DeserializeObject<ProcessAlImageResponse>(result);
                                serviceResponse.Message = requestCall.StatusCode.ToString();
                                serviceResponse.ResponseBody = res;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Clears the token cached under this Type; the next call to any of the
                            // five methods obtains a new one.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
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

        /// <summary>
        /// Posts to the POST_PATH endpoint and returns a PostAlTaskResponse as ResponseBody on 200;
        /// the offline, missing-token, 401 and exception cases behave as in the other four methods.
        /// </summary>
        async public Task<ServiceResponse> PostALTask(PostAlTaskRequest request)//POST
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentSelfReading metadataServiceObject = ServicesConstants.SERVICE_URL_SELFREADING[ServicesConstants.TYPE_SERVICE[Instance.GetType()]];
                    string tokenJWT = await CallTokenSelfReading(metadataServiceObject);
                    if (!string.IsNullOrEmpty(tokenJWT))
                    {
                        PrepareClient(tokenJWT);
                        string jsonString = JsonConvert.SerializeObject(request);

                        var contentParameters = new StringContent(jsonString, Encoding.UTF8, "application/json");
                        // POST_PATH is the fifth endpoint constant; each method uses exactly one
                        // of them.
                        HttpResponseMessage requestCall = await HttpClient.PostAsync(getURLServicesSelfReading(metadataServiceObject, ObjetctModelEnvironmentSelfReading.POST_PATH), contentParameters);

                        string result = await requestCall.Content.ReadAsStringAsync();

                        if (requestCall.StatusCode == HttpStatusCode.OK)
                        {
                            JObject resultObject = JObject.Parse(result);

                                PostAlTaskResponse res = JsonConvert.DeserializeObject<PostAlTaskResponse>(result);
                                serviceResponse.Message = requestCall.StatusCode.ToString();
                                serviceResponse.ResponseBody = res;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                        }
                        else if (requestCall.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestCall);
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
                // Exceptions raised by the lookups, the token fetch, the request or the parsing
                // are all reported through the response.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }        
        /// <summary>
        /// Propiedad de instancia de clase
        /// </summary>
        public static SelfReadingServiceDelegate Instance
        {
            // Creates the object on first read and returns the same one afterwards. All five
            // methods read it to get the Type that keys the metadata and token lookups.
            get
            {
                if (instance == null)
                {
                    instance = new SelfReadingServiceDelegate();
                }
                return instance;
            }
        }
        #endregion

    }
}
