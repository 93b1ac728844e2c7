/*
 * Sends provisioning change requests for password and username, plus an OTP verification, to the
 * environment this delegate type maps to, and turns each HTTP reply into a ServiceResponse. Each
 * method checks the network, resolves the environment model through the two ServicesConstants
 * tables, gets a token with CallTokenUID and passes it to PrepareClientUniqueId. It then posts the
 * request as UTF-8 JSON and maps the HTTP status and the body's "code" field onto ResponseBody,
 * Message, StatusCode and Success. A 401 clears a cached token entry and re-enters the same method
 * once, guarded by the shared retryingAfterUnauthorized flag.
 */
using Data.helpers;
using Data.models.Environment;
using Data.models.Request.User.Create;
using Data.models.Request.User.Update;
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
    /// Sealed delegate built on ServiceBase&lt;T&gt;. HttpClient, Instance, the token helpers and
    /// the response builders used below are not declared here, so they come from that base.
    /// </summary>
    public sealed class ProvisioningChangeServiceDelegate : ServiceBase<ProvisioningChangeServiceDelegate>
    {

        /// <summary>
        /// Private, so outside code cannot construct the delegate. The methods read configuration
        /// through Instance, whose runtime type keys the environment lookup.
        /// </summary>
        private ProvisioningChangeServiceDelegate()
        {
        }

		/// <summary>
		/// Changes the password.
		/// </summary>
		/// <returns>The service response.</returns>
		public async Task<ServiceResponse> ChangePass(ChangePassRequest request, string evvanixId)
        {
            // This object is returned unchanged when no branch below fills it in.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                // When offline, no token is fetched and no request is sent; the result comes from
                // PrepareNoInternetResponse.
                if (GetNetworkStatus())
                {
                    // Two-step lookup: the runtime type of Instance selects a key in
                    // TYPE_SERVICE_UID, and that key selects the ModelEnvironmentUID in
                    // SERVICE_URL_UID. A missing entry throws KeyNotFoundException, and the catch
                    // below turns it into an error response.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];

                    // The token must be in hand before PrepareClientUniqueId runs, because that
                    // call receives it together with the environment before anything is posted.
                    var token = await CallTokenUID(modelEnvironment);
                    PrepareClientUniqueId(token, modelEnvironment);

                    var JsonObject = JsonConvert.SerializeObject(request);
                    var stringContent = new StringContent(JsonObject.ToString(), Encoding.UTF8, "application/json");

                    // evvanixId is appended to this path with no separator, so the configured path
                    // must end where the id belongs. For example, with a path ending in a slash
                    // and id "42", the id becomes the last segment.
                    string url = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.UPDATE_PASSWORD_PATH);
                    var requestClientRetrieve = await HttpClient.PostAsync(url + evvanixId, stringContent);
                    // The body is read before the status check because both the OK and BadRequest
                    // branches parse it.
                    string ResponseRequestClient = await requestClientRetrieve.Content.ReadAsStringAsync();

                    if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                    {
						// Success depends on the body's "code" field, not just HTTP 200. If "code"
						// is absent, the JObject indexer returns null, ToString then throws, and
						// the catch reports the failure.
						JObject responseObject = JObject.Parse(ResponseRequestClient);
						String code = responseObject["code"].ToString();
						// Only code "200" fills the response here; any other code under HTTP 200
						// leaves serviceResponse as constructed.
						if (code == "200")
						{
							ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
							serviceResponse.ResponseBody = response.data;
							serviceResponse.Message = response.message;
							// StatusCode takes the service's own code from the body, so it can
							// differ from the HTTP status.
							serviceResponse.StatusCode = response.code;
							serviceResponse.Success = true;
						}
                    }
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                    {
                        // On a 400 the body is read as the error shape and its errors become
                        // ResponseBody. StatusCode is fixed at 400 here, while the other methods
                        // in these delegates report 400 replies as 20002.
                        ResponseDTTError response = JsonConvert.DeserializeObject<ResponseDTTError>(ResponseRequestClient);
                        serviceResponse.ResponseBody = response.errors;
                        serviceResponse.Message = response.message;
                        serviceResponse.StatusCode = 400;
                        serviceResponse.Success = false;
                    }else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // Clearing the cached provisioning token makes the retry below fetch a
                        // fresh one. The retry happens once: a second 401 is reported as an
                        // HTTP error.
                        ServiceDataManager.tokensServicesUniqueId["provisioning"] = string.Empty;
                        retryingAfterUnauthorized.Value = true;
                        // The nested call builds and returns its own ServiceResponse, which
                        // replaces the local one entirely.
                        serviceResponse = await ChangePass(request, evvanixId);
                    } else
                    {
                        // Any status other than 200, 400 or a first 401 is turned into a response
                        // by PrepareHttpError.
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                // Lookup, network and JSON failures all end here, so the caller gets a
                // ServiceResponse from this block instead of an exception.
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Changes the username.
        /// </summary>
        /// <returns>The service response.</returns>
        /// <param name="request">Request.</param>
        /// <param name="evvanixId">Evvanix identifier.</param>
        public async Task<ServiceResponse> ChangeUsername(ChangeUsernameRequest request, string evvanixId)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];

                    var token = await CallTokenUID(modelEnvironment);
                    PrepareClientUniqueId(token, modelEnvironment);

                    var JsonObject = JsonConvert.SerializeObject(request);
                    var stringContent = new StringContent(JsonObject.ToString(), Encoding.UTF8, "application/json");

					// Same id-appending rule as ChangePass, here applied to UPDATE_USERNAME_PATH.
					string url = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.UPDATE_USERNAME_PATH);
					var requestClientRetrieve = await HttpClient.PostAsync(url + evvanixId, stringContent);
					
					string ResponseRequestClient = await requestClientRetrieve.Content.ReadAsStringAsync();
					
					if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
					{
                        JObject responseObject = JObject.Parse(ResponseRequestClient);
                        String code = responseObject["code"].ToString();
                        // Unlike ChangePass, every body code fills the response here. "200"
                        // succeeds, "20001" and "20002" fail with their own code, and anything
                        // else fails under 20002.
                        if ( code == "200")
						{
							ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
							serviceResponse.ResponseBody = response.data;
							serviceResponse.Message = response.message;
							serviceResponse.StatusCode = response.code;
							serviceResponse.Success = true;
						}
                        else if (code == "20002" || code == "20001")
						{
							ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
							serviceResponse.ResponseBody = response.data;
							serviceResponse.Message = response.message;
							serviceResponse.StatusCode = response.code;
							serviceResponse.Success = false;
						}
						else
						{
							ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
							serviceResponse.ResponseBody = response.data;
							serviceResponse.Message = response.message;
                            // Example: a body with code "30000" ends up with StatusCode 20002 and
                            // Success false, but keeps its data and message.
                            serviceResponse.StatusCode = 20002;
							serviceResponse.Success = false;
						}
                        
					}
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                    {
						ResponseDTTError response = JsonConvert.DeserializeObject<ResponseDTTError>(ResponseRequestClient);
						serviceResponse.ResponseBody = response.errors;
						serviceResponse.Message = response.message;
						// 400 replies are also reported as 20002, so callers see the same code for
						// body-level and HTTP-level rejections.
						serviceResponse.StatusCode = 20002;
                        serviceResponse.Success = false;
                    }
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // The provisioning token is cleared and the flag set before recursing. The
                        // nested call therefore fetches a new token, and if it also gets a 401 it
                        // goes to PrepareHttpError.
                        ServiceDataManager.tokensServicesUniqueId["provisioning"] = string.Empty;
                        retryingAfterUnauthorized.Value = true;
                        serviceResponse = await ChangeUsername(request, evvanixId);
                    } else
                    {
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Verifies the otp PROVISIONING.
        /// </summary>
        /// <returns>The service response.</returns>
        /// <param name="request">Request.</param>
        public async Task<ServiceResponse> VerifyOTP_PE_PROVISIONING(VerifyOTPBody request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    var token = await CallTokenUID(modelEnvironment);
                    // With a null or empty token nothing is sent, and the method returns the
                    // response as constructed, with no fields set.
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);

                        var JsonObject = JsonConvert.SerializeObject(request);
                        var stringContent = new StringContent(JsonObject.ToString(), Encoding.UTF8, "application/json");

                        // Posts to VERIFY_PATH as configured, with nothing appended, unlike the
                        // two change methods.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.VERIFY_PATH), stringContent);
                        string ResponseRequestClient = await requestClientRetrieve.Content.ReadAsStringAsync();

                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject responseObject = JObject.Parse(ResponseRequestClient);
                            String code = responseObject["code"].ToString();
                            // Success here is code "20000", not "200" as in the change methods. A
                            // body with code "200" therefore falls to the last branch and is
                            // reported as 20002 with Success false.
                            if (code == "20000")
                            {
                                ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
                                serviceResponse.ResponseBody = response.data;
                                serviceResponse.Message = response.message;
                                serviceResponse.StatusCode = response.code;
                                serviceResponse.Success = true;
                            }
                            else if (code == "20002" || code == "20001")
                            {
                                ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
                                serviceResponse.ResponseBody = response.data;
                                serviceResponse.Message = response.message;
                                serviceResponse.StatusCode = response.code;
                                serviceResponse.Success = false;
                            }
                            else
                            {
                                ResponseDTT response = JsonConvert.DeserializeObject<ResponseDTT>(ResponseRequestClient);
                                serviceResponse.ResponseBody = response.data;
                                serviceResponse.Message = response.message;
                                // Unrecognized codes are reported as 20002 but keep the body's
                                // data and message.
                                serviceResponse.StatusCode = 20002;
                                serviceResponse.Success = false;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            ResponseDTTError response = JsonConvert.DeserializeObject<ResponseDTTError>(ResponseRequestClient);
                            serviceResponse.ResponseBody = response.errors;
                            serviceResponse.Message = response.message;
                            serviceResponse.StatusCode = 20002;
                            serviceResponse.Success = false;
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The "registration" entry is cleared even though this is the
                            // provisioning delegate, so the token renewed on retry must be the one
                            // CallTokenUID reads for this environment. As with the others,
                            // the retry happens once.
                            ServiceDataManager.tokensServicesUniqueId["registration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The nested call's response is returned as this call's result, so a
                            // successful retry looks the same to callers as a first-try success.
                            serviceResponse = await VerifyOTP_PE_PROVISIONING(request);
                        }
                        else
                        {
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception exc)
            {
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }

            return serviceResponse;
        }

    }
}
