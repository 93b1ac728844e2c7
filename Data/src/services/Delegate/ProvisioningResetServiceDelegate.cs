/*
 * Sends password and username reset requests to the environment this delegate type maps to, and
 * builds recovery page addresses per country or region. The two async methods follow the same path
 * as the change delegate. That path is a network check, environment lookup through the
 * ServicesConstants tables, CallTokenUID then PrepareClientUniqueId, and a UTF-8 JSON post. The
 * reply's status and "code" field are then mapped into a ServiceResponse, with one token-clearing
 * retry on 401. The URL getters do no network work: they pick a fixed address by code and by the
 * environment's PRD flag, and return an empty string for codes they don't list.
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
    /// Private-constructor delegate on ServiceBase&lt;T&gt;. Like the change delegate, it reaches
    /// HttpClient, Instance, the token helpers and the response builders through that base.
    /// </summary>
    public sealed class ProvisioningResetServiceDelegate : ServiceBase<ProvisioningResetServiceDelegate>
    {

        private ProvisioningResetServiceDelegate()
        {
        }

		/// <summary>
		/// Resets the password.
		/// </summary>
		/// <returns>The service response.</returns>
		public async Task<ServiceResponse> ResetPassword(ResetPasswordRequest request)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    // Lookup keyed on the runtime type of Instance; a missing entry throws, and
                    // the catch below reports it.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];

                    // The token is obtained first and handed to PrepareClientUniqueId before the
                    // post goes out.
                    var token = await CallTokenUID(modelEnvironment);
                    PrepareClientUniqueId(token, modelEnvironment);

                    var JsonObject = JsonConvert.SerializeObject(request);
                    var stringContent = new StringContent(JsonObject.ToString(), Encoding.UTF8, "application/json");

                    // Uses the same UPDATE_PASSWORD_PATH key as ChangePass, but posts to it with
                    // nothing appended, so only the serialized request is sent.
                    var requestClientRetrieve = await HttpClient.PostAsync(
                        getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.UPDATE_PASSWORD_PATH), stringContent);

                    string ResponseRequestClient = await requestClientRetrieve.Content.ReadAsStringAsync();

                    if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                    {
						JObject responseObject = JObject.Parse(ResponseRequestClient);
						// If the body lacks "code", the indexer returns null and ToString throws
						// into the catch.
						String code = responseObject["code"].ToString();
						// Three outcomes: "200" succeeds with the body's code, and "20001" or
						// "20002" fail with the body's code. Any other code fails as 20002 while
						// keeping data and message; for example, code "404" yields StatusCode
						// 20002 and Success false.
						if (code == "200")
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
                            serviceResponse.StatusCode = 20002;
							serviceResponse.Success = false;
						}
                    }
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                    {
						// A 400 body is read as the error shape; its errors become ResponseBody,
						// and it is reported as 20002 rather than 400.
						ResponseDTTError response = JsonConvert.DeserializeObject<ResponseDTTError>(ResponseRequestClient);
						serviceResponse.ResponseBody = response.errors;
						serviceResponse.Message = response.message;
                        serviceResponse.StatusCode = 20002;
                        serviceResponse.Success = false;
                    }
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // Clears the cached provisioning token and retries once.
                        ServiceDataManager.tokensServicesUniqueId["provisioning"] = string.Empty;
                        retryingAfterUnauthorized.Value = true;
                        // The nested call's response replaces the local one. Because the flag is
                        // already set, another 401 goes to PrepareHttpError.
                        serviceResponse = await ResetPassword(request);
                    } else
                    {
                        // Any other status, such as 500, is turned into a response by
                        // PrepareHttpError.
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
                // Exceptions from lookup, posting or JSON handling become a failure response
                // instead of propagating.
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Resets the username.
        /// </summary>
        /// <returns>The service response.</returns>
        /// <param name="request">Request.</param>
        public async Task<ServiceResponse> ResetUsername(ResetUsernameRequest request)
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

                    // Same pattern as ResetPassword, posting to UPDATE_USERNAME_PATH with nothing
                    // appended.
                    var requestClientRetrieve = await HttpClient.PostAsync(
                        getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.UPDATE_USERNAME_PATH), stringContent);

                    string ResponseRequestClient = await requestClientRetrieve.Content.ReadAsStringAsync();

                    if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                    {
						JObject responseObject = JObject.Parse(ResponseRequestClient);
						String code = responseObject["code"].ToString();
						// Same three-way mapping of the body's code as ResetPassword.
						if (code == "200")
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
                            serviceResponse.StatusCode = 20002;
							serviceResponse.Success = false;
						}
                    }
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                    {
						// As in ResetPassword, a 400 is reported as 20002 and carries the error
						// list as ResponseBody.
						ResponseDTTError response = JsonConvert.DeserializeObject<ResponseDTTError>(ResponseRequestClient);
						serviceResponse.ResponseBody = response.errors;
						serviceResponse.Message = response.message;
                        serviceResponse.StatusCode = 20002;
                        serviceResponse.Success = false;
                    }
                    else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                    {
                        // The token is cleared before the recursive retry so a fresh one is
                        // requested. The retry happens once.
                        ServiceDataManager.tokensServicesUniqueId["provisioning"] = string.Empty;
                        retryingAfterUnauthorized.Value = true;
                        serviceResponse = await ResetUsername(request);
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
                // Any exception here becomes a failure response, so the caller still receives a
                // ServiceResponse.
                serviceResponse = PrepareReponseException(serviceResponse, exc);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Gets the URL reset password old.
        /// </summary>
        /// <returns>The URL reset password old.</returns>
        /// <param name="country">Country.</param>
        public string GetUrlResetPasswordOld(string country)
        {
            // There is no catch in this method, so an unmapped delegate type throws
            // KeyNotFoundException to the caller, unlike in the async methods.
            ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];

            string urlBase = "";

            // Only "PE" is recognized, matched exactly. Any other country, including null, returns
            // the empty string.
            if (country == "PE")
            {
                // PRD true selects the first address and false the second.
                urlBase = modelEnvironment.PRD ? "https://www.portal-pe.example/es/personas/RecuperarContrasena.html"
                    : "https://www-qual.portal-pe.example/personas/RecuperarContrasena.html";
            }
            return urlBase;
        }

        /// <summary>
        /// Gets the URL reset password SF.
        /// </summary>
        /// <returns>The URL reset password SF.</returns>
        /// <param name="country">Country.</param>
        public string GetUrlResetPasswordSF(string country)
        {
            // The same lookup as GetUrlResetPasswordOld, likewise uncaught.
            ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];

            string urlBase = "";
          
            // Country codes are matched exactly and case-sensitively. "pe", null or any unlisted
            // code matches no case and leaves the empty string.
            switch (country)
            {
                case "PE":
                    // The PE address ends in an empty username query value, ready for a value to
                    // be appended.
                    urlBase = modelEnvironment.PRD ? "https://www.portal-pe.example/es/personas/RecuperarContrasena.html?username=" : "https://www-qual.portal-pe.example/es/personas/RecuperarContrasena.html?username=";
                    break;
                case "CO":
                    // For CO, the two PRD choices differ in page name, not only in host.
                    urlBase = modelEnvironment.PRD ? "https://www.portal-co.example/es/personas/RecuperarClave.html" : "https://www-qual.portal-co.example/es/personas/RecuperarContrasena.html";
                    break;
                case "BR":
                    // BR returns the same pair of addresses as the "BR" case of
                    // GetUrlResetPasswordSForBrazilRegions.
                    urlBase = modelEnvironment.PRD ? "https://www.portal-br.example/pt-goias/servico/reestablecer-contrasena.html?agios=true" : "https://www-qual.portal-br.example/pt-goias/servico/reestablecer-contrasena.html?agios=true" ;
                    break;
            }

            return urlBase;
        }

        /// <summary>
        /// Gets the URL reset password SF for brazil regions.
        /// </summary>
        /// <returns>The URL reset password SF for brazil regions.</returns>
        /// <param name="region">Region.</param>
        public string GetUrlResetPasswordSForBrazilRegions(string region)
        {
            // The environment is resolved only for its PRD flag; an unmapped type throws to the
            // caller.
            ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];

            string urlBase = "";

            // Region codes "CEA", "RIO" and "BR" are matched exactly; anything else returns the
            // empty string.
            switch (region)
            {
                case "CEA":
                    // For CEA, only the PRD address carries the extra query parameter that the
                    // other region addresses include on both sides.
                    urlBase = modelEnvironment.PRD ? "https://www.portal-br.example/pt-ceara/megamenu/servico/RecuperarSenha.html?agios=true" : "https://www-qual.portal-br.example/pt-ceara/megamenu/servico/RecuperarSenha.html";
                    break;
                case "RIO":
                    urlBase = modelEnvironment.PRD ? "https://www.portal-br.example/pt/servico/reestablecer-contrasena.html?agios=true" : "https://www-qual.portal-br.example/pt/servico/reestablecer-contrasena.html?agios=true";
                    break;
                case "BR":
                    urlBase = modelEnvironment.PRD ? "https://www.portal-br.example/pt-goias/servico/reestablecer-contrasena.html?agios=true" : "https://www-qual.portal-br.example/pt-goias/servico/reestablecer-contrasena.html?agios=true";
                    break;
            }
            // An empty result means the region matched none of the three cases.
            return urlBase;
        }
    }
}
