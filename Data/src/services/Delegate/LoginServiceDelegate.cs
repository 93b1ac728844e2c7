/*
 * Obtains OAuth tokens for a country's client and builds the authorize URLs that start a social
 * login. LoginUser, RefreshToken and SocialLogin share one path. Each picks the UID environment
 * for this type, turns the country's client id and secret into HTTP Basic credentials for
 * PrepareClientLogin, posts a form-encoded grant to LOGIN_PATH, reads the exuid header and maps
 * the status. A 200 yields a DataSession, a 400 yields 444 or 400, and other statuses go to
 * PrepareHttpError with no 401 retry. The URL builders and SocialLogin must agree on redirect_uri.
 */
using Data.models.Environment;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Data.models.Session;
using Data.services.Base;
using Data.services.Factory;
using Data.services.Properties;
using Data.services.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using static Data.services.Properties.ServicesConstants;

namespace Data.services.Delegate
{
    /// <summary>
    /// Talks to the OAuth token endpoint for password, refresh-token and authorization-code grants,
    /// plus builds the social login authorize URLs.
    /// </summary>
    public sealed class LoginServiceDelegate : ServiceBase<LoginServiceDelegate>
    {
        /// <summary>
        /// Private, so callers reach the methods only through ServiceBase's Instance.
        /// </summary>
        private LoginServiceDelegate() { }

        /// <summary>
        /// Password grant: exchanges the user's username and password for a session, with country
        /// selecting which client credentials are sent.
        /// </summary>
        public async Task<ServiceResponse> LoginUser(LoginBody request, string country)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // Uses the UID tables rather than SERVICE_URL, so this type needs an entry in
                    // TYPE_SERVICE_UID for the lookup to find its environment.
                    ModelEnvironmentUID modelEnvironment = SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
                    // Client id and secret are chosen per country and environment; the same
                    // GetClientId value is also placed in the authorize URLs built further down.
                    var client = GetClientId(country, modelEnvironment);
                    var secret = GetSecretId(country, modelEnvironment);
                    // HTTP Basic credentials: Base64 of "client:secret" in ISO-8859-1. With "id"
                    // and "pw" the input is "id:pw" and the result is "aWQ6cHc=". The result
                    // always contains the colon's encoding, so the empty check below never
                    // triggers.
                    var token = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(client + ":" + secret));

                    if (string.IsNullOrEmpty(token))
                    {
                        return serviceResponse;
                    }
                    // The Basic client credentials, not a user bearer token, authenticate this
                    // request.
                    PrepareClientLogin(token);

                    String json = JsonConvert.SerializeObject(request);
                    var form = new List<KeyValuePair<string, string>>();
                    // FormUrlEncodedContent escapes each value, so usernames or passwords
                    // containing '&', '=' or spaces reach the server intact as
                    // application/x-www-form-urlencoded.
                    form.Add(new KeyValuePair<string, string>("grant_type", "password"));
                    form.Add(new KeyValuePair<string, string>("scope", "openid"));
                    form.Add(new KeyValuePair<string, string>("username", request.username));
                    form.Add(new KeyValuePair<string, string>("password", request.password));

                    HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.LOGIN_PATH), new FormUrlEncodedContent(form));
                    var content = await requestClientRetrieve.Content.ReadAsStringAsync();

                    string exuid = string.Empty;
                    // TryGetValues searches the response headers only; an exuid sent among the
                    // content headers would not be found, and exuid would stay empty.
                    IEnumerable<string> val;
                    // The identity provider may send an "exuid" header; only its first value is
                    // kept.
                    if (requestClientRetrieve.Headers.TryGetValues("exuid", out val))
                        exuid = val.FirstOrDefault();

                    if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject body = JObject.Parse(content);
                        // The token reply is read straight into DataSession; on success only the
                        // body, status and flag are set, and Message stays at its default.
                        DataSession dataSession = JsonConvert.DeserializeObject<DataSession>(content);
                        serviceResponse.ResponseBody = dataSession;
                        serviceResponse.StatusCode = 200;
                        serviceResponse.Success = true;
                    }
                    else if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        // A 400 that carries exuid is reported as 444 with the exuid as body, so
                        // callers can tell it from a plain 400 that returns the raw content.
                        if (exuid != "")
                        {
                            serviceResponse.ResponseBody = exuid;
                            serviceResponse.StatusCode = 444;
                            serviceResponse.Success = false;
                        }
                        else
                        {
                            // Without exuid, the raw reply text becomes the body, so callers get
                            // the server's error JSON as a string rather than a parsed object.
                            serviceResponse.ResponseBody = content;
                            serviceResponse.StatusCode = 400;
                            serviceResponse.Success = false;
                        }
                    }
                    else
                    {
                        // Every other status, 401 included, is handed to PrepareHttpError; nothing
                        // is cleared or retried, since the credentials are rebuilt on each call.
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                }
                else
                {
                    // Checked before any credential work, so an offline device never reaches the
                    // token endpoint.
                    serviceResponse = MasterBase.PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Also catches failures from the encoding lookup, GetClientId, GetSecretId and
                // deserialization of the reply.
                serviceResponse = MasterBase.PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Refresh grant: trades the refresh token held in the session for a new DataSession, using
        /// the same credentials, endpoint and status mapping as LoginUser.
        /// </summary>
        public async Task<ServiceResponse> RefreshToken(UserSession request, string country)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentUID modelEnvironment = SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
                    var client = GetClientId(country, modelEnvironment);
                    var secret = GetSecretId(country, modelEnvironment);
                    // Rebuilt on every call from the country's client id and secret; no credential
                    // value is kept between calls.
                    var token = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(client + ":" + secret));

                    if (string.IsNullOrEmpty(token))
                    {
                        return serviceResponse;
                    }
                    PrepareClientLogin(token);

                    String json = JsonConvert.SerializeObject(request);
                    var form = new List<KeyValuePair<string, string>>();
                    form.Add(new KeyValuePair<string, string>("grant_type", "refresh_token"));
                    form.Add(new KeyValuePair<string, string>("scope", "openid"));
                    // The refresh token is carried in the session's Password field.
                    form.Add(new KeyValuePair<string, string>("refresh_token", request.Password));

                    HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.LOGIN_PATH), new FormUrlEncodedContent(form));
                    var content = await requestClientRetrieve.Content.ReadAsStringAsync();

                    string exuid = string.Empty;
                    IEnumerable<string> val;
                    // The exuid handling matches LoginUser: a 400 that carries the header becomes
                    // 444, with the header value as the body.
                    if (requestClientRetrieve.Headers.TryGetValues("exuid", out val))
                        exuid = val.FirstOrDefault();

                    if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject body = JObject.Parse(content);
                        // The new session is only returned in ResponseBody; this method stores
                        // nothing itself, and the caller decides what to keep.
                        DataSession dataSession = JsonConvert.DeserializeObject<DataSession>(content);
                        serviceResponse.ResponseBody = dataSession;
                        serviceResponse.StatusCode = 200;
                        serviceResponse.Success = true;
                    }
                    else if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        if (exuid != "")
                        {
                            serviceResponse.ResponseBody = exuid;
                            serviceResponse.StatusCode = 444;
                            serviceResponse.Success = false;
                        }
                        else
                        {
                            serviceResponse.ResponseBody = content;
                            serviceResponse.StatusCode = 400;
                            serviceResponse.Success = false;
                        }
                    }
                    else
                    {
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                }
                else
                {
                    serviceResponse = MasterBase.PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = MasterBase.PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }
        /// <summary>
        /// Authorization-code grant: finishes a social login started with the URL from
        /// GetURLSocialLogin or GetURLFacebookForPlatform, using the code the provider returned.
        /// </summary>
        public async Task<ServiceResponse> SocialLogin(SocialLoginBody request, string country)
        {
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    ModelEnvironmentUID modelEnvironment = SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
                    var client = GetClientId(country, modelEnvironment);
                    var secret = GetSecretId(country, modelEnvironment);
                    var token = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(client + ":" + secret));

                    if (string.IsNullOrEmpty(token))
                    {
                        return serviceResponse;
                    }
                    PrepareClientLogin(token);

                    var form = new List<KeyValuePair<string, string>>();
                    // Exchanges the code returned to redirect_uri; the redirect_uri sent must
                    // match the one used when the authorize URL was built.
                    form.Add(new KeyValuePair<string, string>("grant_type", "authorization_code"));
                    form.Add(new KeyValuePair<string, string>("scope", "openid"));
                    // For a URL built by GetURLSocialLogin, or for a non-Android platform, this
                    // must be the shared app redirect. For platform "ANDROID" it must be the value
                    // GetFacebookRedirectURIForAndroid gives for the same country.
                    form.Add(new KeyValuePair<string, string>("redirect_uri", request.redirect_uri));
                    form.Add(new KeyValuePair<string, string>("code", request.code));

                    HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.LOGIN_PATH), new FormUrlEncodedContent(form));
                    var content = await requestClientRetrieve.Content.ReadAsStringAsync();


                    string exuid = string.Empty;
                    IEnumerable<string> val;
                    if (requestClientRetrieve.Headers.TryGetValues("exuid", out val))
                        exuid = val.FirstOrDefault();

                    if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        JObject body = JObject.Parse(content);
                        // Same success mapping as the password and refresh grants, so callers can
                        // treat all three replies alike.
                        DataSession dataSession = JsonConvert.DeserializeObject<DataSession>(content);
                        serviceResponse.ResponseBody = dataSession;
                        serviceResponse.StatusCode = 200;
                        serviceResponse.Success = true;
                    }
                    else if (requestClientRetrieve.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        // The same 444 and 400 split as the other two grants.
                        if (exuid != "")
                        {
                            serviceResponse.ResponseBody = exuid;
                            serviceResponse.StatusCode = 444;
                            serviceResponse.Success = false;
                        }
                        else
                        {
                            serviceResponse.ResponseBody = content;
                            serviceResponse.StatusCode = 400;
                            serviceResponse.Success = false;
                        }
                    }
                    else
                    {
                        // Statuses other than 200 and 400 go through the shared HTTP error
                        // mapping.
                        serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                    }
                }
                else
                {
                    serviceResponse = MasterBase.PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                serviceResponse = MasterBase.PrepareReponseException(serviceResponse, ex);
            }
            return serviceResponse;
        }

        /// <summary>
        /// Synchronous and offline: it only reads the environment's PRD flag and passes it, with
        /// country, to ServicesConstants.GetFBRedirect.
        /// </summary>
        public string GetFacebookRedirectURIForAndroid(string country)
        {
            ModelEnvironmentUID modelEnvironment = SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
            // The Android redirect depends on both the PRD flag and the country.
            return ServicesConstants.GetFBRedirect(modelEnvironment.PRD, country);
        }

        public string GetURLSocialLogin(string provider, string country)
        {
            ModelEnvironmentUID modelEnvironment = SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
            // Base choice: a non-null BackendUrl always wins. Otherwise PRD true picks the
            // production authorize endpoint, and false picks the non-production one.
            String url = ServicesConstants.BackendUrl != null ? ServicesConstants.BackendUrl + "/oauth2/authorize" : modelEnvironment.PRD ? "https://accounts.example/oauth2/authorize" : "https://accounts-coll.example:9443/oauth2/authorize";
            // provider is appended without URL encoding, so it must already be URL-safe. The
            // redirect here must equal the redirect_uri later sent to SocialLogin.
            url += "?response_type=code&client_id=" + GetClientId(country, modelEnvironment) + "&redirect_uri=http://app-redirect.example:3333&scope=openid&fidp=" + provider;
            // Example: provider "google" gives the base, then ?response_type=code, the country's
            // client_id, the shared redirect_uri and scope=openid, ending in &fidp=google.
            return url;
        }
        /// <summary>
        /// Works like GetURLSocialLogin, but it adds a device parameter and, for Android, swaps in
        /// the Facebook Android redirect.
        /// </summary>
        public string GetURLFacebookForPlatform(string provider, string country, string platform)
        {
            ModelEnvironmentUID modelEnvironment = SERVICE_URL_UID[TYPE_SERVICE_UID[Instance.GetType()]];
            String url = ServicesConstants.BackendUrl != null ? ServicesConstants.BackendUrl + "/oauth2/authorize" : modelEnvironment.PRD ? "https://accounts.example/oauth2/authorize" : "https://accounts-coll.example:9443/oauth2/authorize";
            // client_id comes from the same GetClientId used by the token calls, so the code later
            // exchanged by SocialLogin belongs to that client.
            url += "?response_type=code&client_id=" + GetClientId(country, modelEnvironment);
            // Only the exact string "ANDROID" uses the Facebook Android redirect; any other
            // platform value falls back to the shared redirect and is still appended as device.
            if (platform == "ANDROID")
            {
                // Builds the fragment with a [REDIRECT] placeholder and then replaces it. With
                // provider "facebook" the tail reads &redirect_uri=<Android
                // redirect>&scope=openid&fidp=facebook&device=ANDROID.
                url += ("&redirect_uri=[REDIRECT]&scope=openid&fidp=" + provider).Replace("[REDIRECT]", GetFacebookRedirectURIForAndroid(country)) + "&device=" + platform;
            }
            else
            {
                // With platform "IOS", the tail is the shared redirect, scope=openid, the provider
                // and &device=IOS; platform is appended without URL encoding, as provider is.
                url += "&redirect_uri=http://app-redirect.example:3333&scope=openid&fidp=" + provider + "&device=" + platform;
            }            
            return url;
        }

    }
}
