/*
 * Sends user, account, contract, consent and invoice requests to one portal environment through
 * the base class's HttpClient and turns each reply into a ServiceResponse. Every public method
 * repeats the same sequence: GetNetworkStatus, an environment lookup keyed by this class's runtime
 * type, CallToken, PrepareClient with that token, then a JSON POST to the create, retrieve or
 * update path built by getURLServices. A 200 reply is parsed with JObject and its result field is
 * compared with the codes that method accepts, while other statuses go to PrepareHttpError. Two
 * pieces of state are shared with the rest of the service layer. One is the token cache in
 * ServiceDataManager.tokensServices, which most methods clear on a 401. The other is the
 * retryingAfterUnauthorized flag, which most methods check and set before calling themselves once
 * more.
 */
using System;
using System.Threading.Tasks;
using Data.services.Base;
using Data.services.Properties;
using Data.services.Result;
using Data.models.Environment;
using Data.models.Response.Search;
using Data.models.Response.SearchClient.GetClientProfile;
using Data.models.Response.SearchClient.SendCode;
using Data.models.Response.SearchClient.CheckCode;
using Data.services.Caching;
using Data.database;
using System.Net.Http;
using System.Text;
using System.Net;
using Data.services.api.provisioning;
using Data.models.Request.Account;
using Data.models.Request.User.Create;
using Newtonsoft.Json;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Request.CBill;
using Data.models.Request.User.Update;
using Data.models.Response;
using Data.models.Response.User.Update;
using Newtonsoft.Json.Linq;
using Data.models.Request.Search.GetContract;
using Data.models.Request.User.Create;
using Data.services.api.migration;
using Data.models.Request.Register;
using Data.models.Response.Register;

namespace Data.services.Delegate {
    /// <summary>
    /// Client for the portal's user endpoints. Every public method follows the same steps. It
    /// checks connectivity, gets a token for this service type, and posts the request as JSON to
    /// the environment URL plus a create, retrieve or update path. It then maps the HTTP status and
    /// the reply's result code onto a ServiceResponse. Exceptions raised inside each method's try
    /// block come back inside the ServiceResponse rather than reaching the caller. The success code
    /// differs per endpoint and is always compared as an exact string. "0", "00", "000", "1" and
    /// "SUC001" are all distinct, so a "00" reply to a method that expects "0" takes the error
    /// path.
    /// </summary>
    public class UserServiceDelegate : ServiceBase<UserServiceDelegate> {
        private const string deleteSocialAccounts = "https://api-prod.userportal.example/social/deleteSocialIdSocialProvider/";
        private const string associateSocialAccounts = "https://api-prod.userportal.example/social/createSocialIdSocialProvider/";
        private const string retrieveSocialAccounts = "https://api-prod.userportal.example/social/getSocialAccount/";
        private const string updateConsents = "https://api-prod.userportal.example/register/updateConsentIdAccount/";
        private const string addPersonalId = "https://api-prod.userportal.example/register/updateIdAccount/";
        private const string userRetrieveUrlSF = "https://api-prod.userportal.example/user/retrieve";
        private const string userCreateUrlSF = "https://api-prod.userportal.example/user/create";
        private const string deleteAccount = "https://api-prod.userportal.example/register/deleteIdAccount/";
        private const string searchAccountInfo = "https://api-prod.userportal.example/profile/searchAccount";
        private const string changeUsername = "https://api-prod.userportal.example/provisioning/changeUser/";
        private const string changePass = "https://api-prod.userportal.example/provisioning/changePassword/";
        private const string resetUsername = "https://api-prod.userportal.example/provisioning/resetUsername";
        private const string resetPassword = "https://api-prod.userportal.example/provisioning/resetPassword";
        private const string merge = "https://api-prod.userportal.example/migration/createPortalAssociate/";
        private const string mergeMigrationProcess = "https://api-prod.userportal.example/migration/createAssociate/";
        private const string reverseMerge = "https://api-prod.userportal.example/migration/createReserveAssociate";
        private const string autologin = "https://api-prod.userportal.example/migration/createAutologin";
        private const string notifyUser = "https://api-prod.userportal.example/migration/createNotify/";
        private const string migrateAccount = "https://api-prod.userportal.example/migration/createAccount";
        private const string getLegacyUser = "https://api-prod.userportal.example/migration/createUser";
        private const string loginOAuth2 = "https://accounts.userportal.example/oauth2/token";
        private const string getUserAccounts = "https://api-prod.userportal.example/migration/retrieveAccount";
        private const string verifyOTP = "https://api-prod.userportal.example/register/createVerifyOTP";
        private const string sendMobileOTP = "https://api-prod.userportal.example/register/createRequestOTP";
        private const string retrieveConsentsURL = "https://api-prod.userportal.example/register/retrieveConsentAccount";
        private const string retrieveUserConsents = "https://api-prod.userportal.example/register/retrieveConsentIdAccount/";
        private const string userCreateUrlDTT = "https://api-prod.userportal.example/register/createAccount";
        private const string userCreateUrl = "https://api-prod.userportal.example/user/create";
        private const string userDeleteUrl = "https://api-prod.userportal.example/user/delete";
        private const string userRetrieveUrl = "https://api-prod.userportal.example/user/retrieve";
        private const string userUpdateUrl = "https://api-prod.userportal.example/user/update";

        /// <summary>
        /// Private, so code outside this class cannot create an instance with new. The methods
        /// reach the shared instance through Instance.
        /// </summary>
        private UserServiceDelegate()
        {
        }

        /// <summary>
        /// Overload taking any object. A call whose argument has the static type
        /// GetClientProfileRequest binds to the typed overload further down at compile time, not to
        /// this one. Both overloads post to the retrieve path, but they deserialize different
        /// response types. Here both "00" and "03" pass the body on to the caller.
        /// </summary>
        public async Task<ServiceResponse> GetClientProfile(object request)
        {
            // Starts as a freshly constructed ServiceResponse. This method has no else for a
            // failed GetNetworkStatus, so when offline the caller gets this object exactly as
            // constructed, with no helper having filled it in.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                // When GetNetworkStatus reports false, neither CallToken nor the post runs.
                if (GetNetworkStatus())
                {
                    // The base URL is chosen by this class's runtime type. TYPE_SERVICE maps the
                    // type to a service key, and SERVICE_URL maps that key to the environment. If
                    // either lookup throws for an unregistered type, the catch block returns it as
                    // an exception response.
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];
                    string token;
                    // Awaited before PrepareClient and the post. A null or empty token skips both
                    // and ends at the PrepareNoInternetResponse call further down, even though the
                    // network check passed.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // Takes the token just obtained, so it has to come after CallToken and
                        // before the post.
                        PrepareClient(token);
                        // A null request is serialized to the JSON literal null and still posted.
                        // Nothing here checks the argument.
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // RETRIEVE_PATH is appended to the resolved environment. The typed
                        // GetClientProfile overload further down posts to the same path, so the
                        // two differ only in the codes they accept and the type the reply is bound
                        // to.
                        var requestGetClientProfileRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        // The body is read before the status is examined, so the body of a 401 or
                        // 500 reply is read as well, although only the 200 branch uses rs.
                        rs = await requestGetClientProfileRetrieve.Content.ReadAsStringAsync();
                        // Only an exact 200 is parsed. A 201 or 204 with a perfectly valid body
                        // falls through to the generic PrepareHttpError branch at the end.
                        if (requestGetClientProfileRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // The JObject indexer returns null for a missing property. A reply
                            // without Body, or without CodigoResultado under it, therefore throws
                            // NullReferenceException here and is returned through the catch block.
                            // A body that is not JSON already throws in JObject.Parse above.
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked case: a reply of {"Body":{"CodigoResultado":"00"}} enters
                            // this branch with Success true and StatusCode OK. The same reply
                            // carrying "0" matches neither branch and goes to
                            // PrepareErrorResponse.
                            if (codigoResultado == "00")
                            {
                                // Written with the full namespace because
                                // Data.models.Response.User.Retrieve is imported too and has a
                                // type of the same name. The simple name would not compile.
                                var responseGetClientProfile = JsonConvert.DeserializeObject<Data.models.Response.SearchClient.GetClientProfile.GetClientProfileResponse>(rs);
                                // Message holds the HTTP status name, "OK" on this path, not any
                                // text from the reply.
                                serviceResponse.Message = requestGetClientProfileRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseGetClientProfile;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else if(codigoResultado == "03")
                            {
                                // Bound to the same SearchClient type as the "00" branch. The
                                // reply is passed on with StatusCode Fail while Success stays
                                // true, so a caller has to read StatusCode to tell "03" from "00".
                                var responseGetClientProfile = JsonConvert.DeserializeObject<Data.models.Response.SearchClient.GetClientProfile.GetClientProfileResponse>(rs);
                                serviceResponse.Message = requestGetClientProfileRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseGetClientProfile;
                                serviceResponse.StatusCode = ResponseStatusCode.Fail;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other code, including "0" or "000" for this method, is
                                // handed to PrepareErrorResponse with the raw JSON tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestGetClientProfileRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // Clears the token stored under the type of Instance, then reports the
                            // 401 through PrepareHttpError. The request is not sent again in this
                            // method, and retryingAfterUnauthorized is neither read nor set.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, requestGetClientProfileRetrieve);
                        }
                        else
                        {
                            // Covers every status other than 200 and 401, for example 404 or 500.
                            // The ref form lets PrepareHttpError fill in the same local that is
                            // returned at the end.
                            PrepareHttpError(ref serviceResponse, requestGetClientProfileRetrieve);
                        }
                    }
                    else
                    {
                        // Reached only when the token is null or empty, not when the network check
                        // fails. A device that is online but got no token is therefore given the
                        // no-connection response.
                        PrepareNoInternetResponse(ref serviceResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches everything raised in the try block. That covers a non-JSON reply, a
                // missing Body or result field, and failures from PostAsync, which raises
                // HttpRequestException on transport errors and TaskCanceledException on timeout.
                PrepareReponseException(ref serviceResponse, ex);
            }

            // The single exit for every path, the catch block included.
            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "00" passes the SendCodeResponse body on.
        /// </summary>
        public async Task<ServiceResponse> SendCodeVerification(object request)
        {
            // Default result. As in GetClientProfile above, a false GetNetworkStatus has no else
            // branch here, so this object is returned untouched.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    // The environment key depends on GetType() and not on the request, so
                    // SendCodeVerification and CheckCodeVerification reach the same environment
                    // and differ only in the path they post to.
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];
                    string token;
                    // CallToken receives the environment, so the token belongs to the same service
                    // key the URL was built from.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // Posts to UPDATE_PATH, whereas CheckCodeVerification below posts its
                        // request to RETRIEVE_PATH.
                        var requestSendCodeUpdate = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestSendCodeUpdate.Content.ReadAsStringAsync();
                        if (requestSendCodeUpdate.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // If Body exists but CodigoResultado is JSON null, the indexer returns
                            // a null-typed JValue rather than a C# null. Its ToString gives an
                            // empty string, which fails the "00" test and reaches
                            // PrepareErrorResponse instead of the catch.
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Only "00" is accepted here. Unlike GetClientProfile there is no
                            // second pass-through code, so a "03" reply is an error for this
                            // method.
                            if (codigoResultado == "00")
                            {
                                // SendCodeResponse is built only on this branch, and an error
                                // reply is never bound to it.
                                var responseSendCode = JsonConvert.DeserializeObject<SendCodeResponse>(rs);
                                serviceResponse.Message = requestSendCodeUpdate.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSendCode;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // PrepareErrorResponse gets the parsed tree, not a
                                // SendCodeResponse. The value it returns replaces the local
                                // entirely, so anything set on it before is whatever the helper
                                // keeps.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestSendCodeUpdate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // No repeat after a 401. The token entry is emptied and the 401 goes
                            // back to the caller through PrepareHttpError.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, requestSendCodeUpdate);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestSendCodeUpdate);
                        }
                    }
                    else
                    {
                        // As in the method above, this is the empty-token case. The offline case
                        // returns the default object.
                        PrepareNoInternetResponse(ref serviceResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                // Uses the ref overload, like the two neighbouring methods. From ReportGeneration
                // onward the value-returning form is used instead.
                PrepareReponseException(ref serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. "00" succeeds, and "01" is passed on with StatusCode Fail.
        /// Every other code goes to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> CheckCodeVerification(object request)
        {
            // Stays at its defaults when GetNetworkStatus returns false.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];
                    string token;
                    // A new token lookup happens on every call. Nothing from a previous method
                    // call is reused here except what CallToken itself keeps.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // The request object is serialized as given. This method does not check
                        // the code it carries before posting to RETRIEVE_PATH.
                        var requestCheckCodeRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestCheckCodeRetrieve.Content.ReadAsStringAsync();
                        if (requestCheckCodeRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked cases: "00" gives Success true with StatusCode OK, and "01"
                            // gives Success true with StatusCode Fail and the same
                            // CheckCodeResponse body. "02" or "0" go to PrepareErrorResponse.
                            if (codigoResultado == "00")
                            {
                                var responseCheckCode = JsonConvert.DeserializeObject<CheckCodeResponse>(rs);
                                serviceResponse.Message = requestCheckCodeRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseCheckCode;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if (codigoResultado == "01")
                            {
                                // The "01" path keeps Success true. SetPassword further down maps
                                // its own "01" to Success false, so Success means different things
                                // for "01" across methods of this class.
                                var responseCheckCode = JsonConvert.DeserializeObject<CheckCodeResponse>(rs);
                                serviceResponse.Message = requestCheckCodeRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseCheckCode;
                                serviceResponse.StatusCode = ResponseStatusCode.Fail;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Codes other than "00" and "01" are handed over as the raw tree,
                                // with no CheckCodeResponse built.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestCheckCodeRetrieve.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The token is cleared and not fetched again here, as in the two
                            // methods above.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, requestCheckCodeRetrieve);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestCheckCodeRetrieve);
                        }
                    }
                    else
                    {
                        // The empty-token branch, reported as no connection.
                        PrepareNoInternetResponse(ref serviceResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers a non-JSON body, a missing Body or CodigoResultado, a failed environment
                // lookup and transport failures from PostAsync alike.
                PrepareReponseException(ref serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Reads Body.result, not Body.CodigoResultado, and expects the three-digit "000". JObject
        /// property lookup is case-sensitive. A reply carrying "Result", or lacking the field,
        /// throws on ToString and ends in the catch block.
        /// </summary>
        public async Task<ServiceResponse> GetContract(object request)
        {
            // Returned unchanged when the device is offline, since no else follows the network
            // check in this method.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // The token is obtained after the environment lookup, and a failure of either
                    // one lands in the catch block or the empty-token branch.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);

                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // Posts to RETRIEVE_PATH. SetContract further down posts to UPDATE_PATH
                        // and reads the same result key.
                        var requestGetContractUpdate = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestGetContractUpdate.Content.ReadAsStringAsync();

                        // Anything other than 200, including a 401, is handled by the two branches
                        // after this block.
                        if (requestGetContractUpdate.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Key is "result" here, unlike the "CodigoResultado" key used by most
                            // other methods.
                            string codigoResultado = responseReadApi["Body"]["result"].ToString();
                            // Worked case: result "000" succeeds. "0" fails here, although
                            // SetContract accepts both "0" and "000".
                            if (codigoResultado == "000")
                            {
                                // Bound to GetContractResponse only after the code matched. An
                                // error reply is therefore never deserialized into the model, and
                                // a success reply that does not fit the model throws into the
                                // catch.
                                var responseContract = JsonConvert.DeserializeObject<GetContractResponse>(rs);
                                serviceResponse.Message = requestGetContractUpdate.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseContract;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other result, including an empty string from a JSON null,
                                // takes this path with the parsed tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestGetContractUpdate.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // No repeat after a 401 here either. Only the methods that follow use
                            // the retryingAfterUnauthorized flag.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            PrepareHttpError(ref serviceResponse, requestGetContractUpdate);
                        }
                        else
                        {
                            PrepareHttpError(ref serviceResponse, requestGetContractUpdate);
                        }
                    }
                    else
                    {
                        // Reached when CallToken returned null or empty.
                        PrepareNoInternetResponse(ref serviceResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                // Also receives a KeyNotFoundException if the type or service key is missing from
                // the ServicesConstants dictionaries.
                PrepareReponseException(ref serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the create path. The result is read from the typed model's Body.result and must
        /// be "000". The reply is also parsed as a JObject because PrepareErrorResponse takes the
        /// raw tree.
        /// </summary>
        public async Task<ServiceResponse> ReportGeneration(ReportGenerationRequest request)
        {
            // Unlike the four methods above, an offline device gets PrepareNoInternetResponse
            // here. An empty token leaves this default object unchanged, because the token check
            // has no else.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                
                // Checked first, so CallToken is not called while offline. The else branch below
                // builds the no-connection response.
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];
                    string token;
                    // Runs again, from scratch, inside the repeated call after a 401, since the
                    // repeat enters at the top of this method.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // CREATE_PATH, shared with AddAddress, CreateNewAccount and
                        // CreateNewSocialAccount.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.CREATE_PATH), content);

                        string rs;
                        // Read before the status branch, so the text is available even though only
                        // the 200 path parses it.
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // If deserialization leaves Body null, the next line throws
                            // NullReferenceException and the catch block returns it.
                            var responseReportGeneration = JsonConvert.DeserializeObject<ReportGenerationResponse>(rs);
                            if (responseReportGeneration.Body.result == "000")
                            {
                                // Message is the status enum's name, so it reads "OK" on every
                                // success branch of this class and never carries text from the
                                // reply.
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseReportGeneration;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other value, including a null result in the deserialized
                                // model, comes here with the raw JObject parsed above.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // A 401 means the cached token for this service type was rejected. It
                            // is blanked and the same request is sent again, and the result of
                            // that call replaces this one. The cache key is the type, so the
                            // blanked entry is shared by every method of this class.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            // The whole method runs again from the connectivity check, including a
                            // new CallToken.
                            retryingAfterUnauthorized.Value = true;
                            // Trace: the first call gets a 401 with the flag false, so the token
                            // is blanked, the flag set to true and this call made. If the repeat
                            // also gets a 401, the flag is true, so the repeat falls to
                            // PrepareHttpError, and that result becomes the outer result.
                            serviceResponse = await ReportGeneration(request);
                        }
                        else
                        {
                            // Reached for any status other than 200, and for a 401 once the flag
                            // is already true. This overload returns the new response instead of
                            // writing through ref.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // The only branch in this method that reports a missing connection.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // The returned value replaces the local, so whatever was set on it before the
                // exception is whatever the helper chooses to keep.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            // A repeated call's result, when there was one, is what leaves here.
            return serviceResponse;
        }

        /// <summary>
        /// Posts to the create path. Success is the single-digit "0". "00" or "000" go to
        /// PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> AddAddress(AddAddressRequest request)
        {
            // Stays at its defaults only when the token comes back empty. The offline case is
            // reported through PrepareNoInternetResponse below.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Called again by the repeat after a 401, after the cached entry for this type
                    // has been emptied.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // Same CREATE_PATH as ReportGeneration, but the outcome is read from
                        // Body.CodigoResultado rather than Body.result.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.CREATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // A reply shaped like ReportGeneration's, with result and no
                            // CodigoResultado, throws here and ends in the catch.
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact match on "0". A numeric JSON 0 also prints as "0" through
                            // ToString and passes, while "00" and "000" do not.
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model rather than a type specific
                                // to addresses.
                                var responseAddAddress = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseAddAddress;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every code other than "0" is reported here. This method has no
                                // pass-through code.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Same token reset and repeat as in ReportGeneration.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The repeat's ServiceResponse becomes this call's result, and nothing
                            // from the 401 reply is kept.
                            serviceResponse = await AddAddress(request);
                        }
                        else
                        {
                            // Also the end point for a second 401, because the flag is already
                            // true by then.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result. CallToken is not reached.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Wraps any exception raised after the post, such as a parse failure on a non-JSON
                // body.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the create path. "0" succeeds. Codes 15, 32, 55 and 25 are mapped by
        /// PrepareNotRegisteredResponse, and every other code by PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> CreateNewAccount(NewAccountRequest request)
        {
            // Left as constructed only on the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // The token is requested for the environment resolved just above, and the
                    // repeat after a 401 does this again.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // CREATE_PATH, the same target as AddAddress, with a different request
                        // type serialized into the body.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.CREATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // The outcome code is read from the tree before any typed model is
                            // built.
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            string descripcionResult = responseReadApi["Body"]["DescripcionResultado"].ToString();
                            // Only an exact "0" counts as success. Every other value is sorted by
                            // the two branches that follow.
                            if (codigoResultado == "0")
                            {
                                // Deserialized into the general Response model, the same type
                                // AddAddress returns.
                                var responseAddAccount = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseAddAccount;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            } else if(codigoResultado == "15" || codigoResultado == "32" || codigoResultado == "55" || codigoResultado == "25")
                            {
                                // Worked cases: "15", "32", "55" and "25" each go to
                                // PrepareNotRegisteredResponse. "16", or "0 " with a trailing
                                // space, go to PrepareErrorResponse, since every test is an exact
                                // string match.
                                serviceResponse = PrepareNotRegisteredResponse(serviceResponse, responseReadApi);
                            }
                            else
                            {
                                // Receives every code outside "0" and the four listed above.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Blanks the cached token for this service type before the request is
                            // repeated.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // A second 401 during this repeat finds the flag already true and ends
                            // in PrepareHttpError, and that response is what this outer call
                            // returns.
                            serviceResponse = await CreateNewAccount(request);
                        }
                        else
                        {
                            // Non-200 statuses other than the first 401.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result, reported before any token is requested.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // The catch also covers exceptions thrown inside PrepareNotRegisteredResponse or
                // PrepareErrorResponse, since both run inside the try block.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same flow as CreateNewAccount without the extra codes: only "0" succeeds, and anything
        /// else goes to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> CreateNewSocialAccount(NewSocialAccountRequest request)
        {
            // Default result, kept only when the token is empty.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Awaited before the client is prepared, so the Authorization data set by
                    // PrepareClient comes from this call.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // CREATE_PATH again. Up to this point the request type is the only
                        // difference from CreateNewAccount.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.CREATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // No extra codes here. "15", "32", "55" and "25", which
                            // CreateNewAccount maps separately, all take the PrepareErrorResponse
                            // path in this method.
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model on success only.
                                var responseNewSocialAccount = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseNewSocialAccount;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // The entry is emptied before the flag is set and before the repeat,
                            // so it stays empty even if the repeat fails.
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The repeat's outcome replaces the local, whether it is a success, an
                            // error or an exception response.
                            serviceResponse = await CreateNewSocialAccount(request);
                        }
                        else
                        {
                            // Reached for every non-200 status once the single repeat has been
                            // used.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception results are produced by the value-returning helper here.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. Success is Body.result "000" in the typed GetContactResponse
        /// model.
        /// </summary>
        public async Task<ServiceResponse> GetContact(GetContactRequest request)
        {
            // Returned untouched when the device is offline or the token is empty.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                // This method has no else for GetNetworkStatus. Offline, and also with an empty
                // token, the default object from the first line is returned.
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // RETRIEVE_PATH. The outcome is read from the typed model's Body.result,
                        // not from CodigoResultado.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();

                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Deserialized before the check. If the model's Body comes back null,
                            // reading result on the next line throws and the catch reports it.
                            var responseContact = JsonConvert.DeserializeObject<GetContactResponse>(rs);
                            // Worked case: "000" succeeds, and "0" or "00" take the branch below.
                            if (responseContact.Body.result == "000")
                            {
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseContact;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // A 200 reply whose result is not "000" is reported with
                                // PrepareHttpError and the 200 response message. Elsewhere in this
                                // class such a reply goes to PrepareErrorResponse with the parsed
                                // tree.
                                serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The recursion stays in this method, so the repeat applies the same
                            // "000" test and the same failure mapping.
                            serviceResponse = await GetContact(request);
                        }
                        else
                        {
                            // Also reached by a 401 once the flag is already true.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Includes a null Body from the typed model, as noted above.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. Only "0" succeeds, and the body is parsed as
        /// AsssociatedUsersResponse.
        /// </summary>
        public async Task<ServiceResponse> AsssociatedUsers(AsssociatedUsersRequest request)
        {
            // Left as constructed only when the token is empty.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Run again inside the repeat, after the cached entry has been cleared.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // Posts to RETRIEVE_PATH. The outcome is read from CodigoResultado, not
                        // from result as in GetContact.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked case: "0" succeeds, while "00" goes to PrepareErrorResponse.
                            // That is the reverse of GetClientProfile, which accepts "00" and
                            // rejects "0".
                            if (codigoResultado == "0")
                            {
                                // Deserialized into AsssociatedUsersResponse only on success. The
                                // error path works on the JObject instead.
                                var responseAssociateUsers = JsonConvert.DeserializeObject<AsssociatedUsersResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseAssociateUsers;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Gets the tree for every other code.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The repeat runs GetNetworkStatus again, so a device that went
                            // offline between the two calls gets the no-connection response as the
                            // final result.
                            serviceResponse = await AsssociatedUsers(request);
                        }
                        else
                        {
                            // The non-200 branch, including a repeated 401.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. Only "0" succeeds, and the body is parsed as
        /// CheckCredentialResponse.
        /// </summary>
        public async Task<ServiceResponse> CheckCredential(CheckCredentialRequest request)
        {
            // Default object, returned as is when CallToken gives nothing.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];
                    string token;
                    // The token is resolved per call, so two calls in a row each run CallToken.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // RETRIEVE_PATH, with the serialized CheckCredentialRequest as the body.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0". This method has no separate branch for any other code, so
                            // each one goes through PrepareErrorResponse.
                            if (codigoResultado == "0")
                            {
                                // CheckCredentialResponse is built only when the code matched.
                                var responseLoginUser = JsonConvert.DeserializeObject<CheckCredentialResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseLoginUser;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any code other than "0" ends here with the parsed tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // CallToken runs again inside the repeat, and PrepareClient applies
                            // whatever it returns before the second post.
                            serviceResponse = await CheckCredential(request);
                        }
                        else
                        {
                            // The non-200 path once no repeat remains.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. Only "0" succeeds, and the body is parsed as
        /// CheckSocialAccCountResponse.
        /// </summary>
        public async Task<ServiceResponse> SocialAccount(CheckSocialAccCountRequest request)
        {
            // Kept only on the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Awaited with the same environment used for the URL below.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // RETRIEVE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0". A reply with "00" takes the error path.
                            if (codigoResultado == "0")
                            {
                                // Bound to CheckSocialAccCountResponse only when the code is "0".
                                var responseSocialAccount = JsonConvert.DeserializeObject<CheckSocialAccCountResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSocialAccount;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every other code reaches PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Same single repeat as the methods above. Its result is what this
                            // call returns.
                            serviceResponse = await SocialAccount(request);
                        }
                        else
                        {
                            // Non-200 statuses, plus a 401 when the flag is already true.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. Only "0" succeeds, and the body is parsed as
        /// GetProfileResponse.
        /// </summary>
        public async Task<ServiceResponse> GetProfile(GetProfileRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // The token is fetched before PrepareClient, which must run before the post
                    // that follows.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // RETRIEVE_PATH, with a GetProfileRequest as the body.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0". "00" and "000" are errors for this method.
                            if (codigoResultado == "0")
                            {
                                // GetProfileResponse is created only on success.
                                var responseUserProfile = JsonConvert.DeserializeObject<GetProfileResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseUserProfile;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping with the raw tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The repeat re-serializes the same request object, so any change made
                            // to it between the two posts would be sent.
                            serviceResponse = await GetProfile(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the retrieve path. Only "0" succeeds, and the body is parsed as
        /// UserContractInfoResponse.
        /// </summary>
        public async Task<ServiceResponse> ContractInfo(UserContractInfoRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Fetched for every call, including the repeat after a 401.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // RETRIEVE_PATH with CodigoResultado, while GetContract reads Body.result
                        // from the same path.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // UserContractInfoResponse is built only on success.
                                var responseContractInfo = JsonConvert.DeserializeObject<UserContractInfoResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseContractInfo;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every other code reaches PrepareErrorResponse.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat, its result replacing this one.
                            serviceResponse = await ContractInfo(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Typed overload, chosen when the argument's static type is GetClientProfileRequest. Only
        /// "00" passes the body on. Unlike the object overload, "03" goes to PrepareErrorResponse
        /// here.
        /// </summary>
        public async Task<ServiceResponse> GetClientProfile(GetClientProfileRequest request)
        {
            // Default object for the empty-token path. Unlike the object overload, being offline
            // is reported through PrepareNoInternetResponse here.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Same token step as the object overload, which reaches the same environment.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // Same RETRIEVE_PATH as the object overload.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.RETRIEVE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked case: "00" succeeds. "03", which the object overload passes
                            // on with StatusCode Fail, goes to PrepareErrorResponse here.
                            if (codigoResultado == "00")
                            {
                                // Full namespace needed because
                                // Data.models.Response.SearchClient.GetClientProfile is imported
                                // too and also declares GetClientProfileResponse. This overload
                                // returns the User.Retrieve type, the other overload the
                                // SearchClient one.
                                var responseClientProfile = JsonConvert.DeserializeObject<Data.models.Response.User.Retrieve.GetClientProfileResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseClientProfile;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every code other than "00" lands here, "03" included.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // The recursive call binds to this typed overload, because request has
                            // static type GetClientProfileRequest. The repeat therefore uses this
                            // method's code mapping and retry branch.
                            serviceResponse = await GetClientProfile(request);
                        }
                        else
                        {
                            // Non-200 path, including a second 401.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Accepts Body.result of "0" or "000". It has no Unauthorized branch of its own.
        /// </summary>
        public async Task<ServiceResponse> SetContract(SetContractRequest request)
        {
            // Offline gets PrepareNoInternetResponse, while an empty token leaves this default.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Fetched once per call. Because this method never repeats itself, it is also
                    // fetched only once per failed attempt.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);

                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH. GetContract reads from RETRIEVE_PATH with the same result
                        // key.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Same "result" key as GetContract, read from the JObject rather than
                            // from a typed model.
                            string codigoResultado = responseReadApi["Body"]["result"].ToString();
                            // Exact match on either "0" or "000". A reply of "00" goes to
                            // PrepareErrorResponse.
                            if (codigoResultado == "0" || codigoResultado == "000")
                            {
                                // Bound to the shared Response model rather than a
                                // contract-specific type.
                                var responseSetContract = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetContract;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Any other result, for example "00" or an empty string from a
                                // JSON null, takes this path.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else
                        {
                            // Also covers a 401 reply in this method. The cached token stays as it
                            // is and the request is not repeated.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Success is Body.result "000" in the typed
        /// SetConsentTermResponse.
        /// </summary>
        public async Task<ServiceResponse> SetConsentTerm(SetConsentTermRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Runs before the request is serialized, so a token failure means no JSON is
                    // built.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // A typed check on Body.result. A Body that deserializes to null
                            // throws on the next line and the catch handles it.
                            var responseSetConsentTerm = JsonConvert.DeserializeObject<SetConsentTermResponse>(rs);
                            // Worked case: "000" succeeds, while "0" or "00" go to
                            // PrepareErrorResponse with the JObject parsed above.
                            if (responseSetConsentTerm.Body.result == "000")
                            {
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetConsentTerm;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // The typed model built above is not passed on in this branch. The
                                // helper works on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat after the token entry was emptied.
                            serviceResponse = await SetConsentTerm(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result, including a null Body.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Success is Body.result "000" in the typed
        /// SetDataConfirmationResponse.
        /// </summary>
        public async Task<ServiceResponse> SetDataConfirmation(SetDataConfirmationRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step, repeated inside the retry.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Deserialized before the code is known, so a reply that does not fit
                            // SetDataConfirmationResponse throws even when it reports an error
                            // code.
                            var responseSetDataConfirmation = JsonConvert.DeserializeObject<SetDataConfirmationResponse>(rs);
                            // Only "000" is accepted, compared on the typed model.
                            if (responseSetDataConfirmation.Body.result == "000")
                            {
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetDataConfirmation;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat, whose result is returned.
                            serviceResponse = await SetDataConfirmation(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Success is Body.result "000" in the typed SetImmobileResponse.
        /// </summary>
        public async Task<ServiceResponse> SetImmobile(SetImmobileRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Typed deserialization ahead of the check, as in SetConsentTerm.
                            var responseSetImmobile = JsonConvert.DeserializeObject<SetImmobileResponse>(rs);
                            // Worked case: "000" succeeds, and any other value, null included,
                            // goes to PrepareErrorResponse.
                            if (responseSetImmobile.Body.result == "000")
                            {
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetImmobile;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetImmobile(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Success is Body.result "000" in the typed SetContactResponse.
        /// </summary>
        public async Task<ServiceResponse> SetContact(SetContactRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestSetContact = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        // Reads the body through Result instead of await, so the thread waits for
                        // the content. A failure arrives wrapped in AggregateException, which the
                        // catch below still receives because it catches Exception.
                        rs = requestSetContact.Content.ReadAsStringAsync().Result;
                        if (requestSetContact.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            var responseSetContact = JsonConvert.DeserializeObject<SetContactResponse>(rs);
                            // Only "000" is accepted, read from the typed model.
                            if (responseSetContact.Body.result == "000")
                            {
                                serviceResponse.Message = requestSetContact.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetContact;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestSetContact.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat, reading the body in the same blocking way.
                            serviceResponse = await SetContact(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestSetContact);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result, possibly an AggregateException from the body read above.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. "0" and "05" both succeed, and the body is returned as
        /// Response.
        /// </summary>
        public async Task<ServiceResponse> ActivateAccount(ActivateAccountRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);
 
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Read from CodigoResultado, not from result.
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // "05" is returned exactly like "0": Success true, StatusCode OK.
                            if (codigoResultado == "0" || codigoResultado == "05")
                            {
                                // The local name does not match the method. The value is simply
                                // the reply bound to Response.
                                var responseCreateSocialAccount = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseCreateSocialAccount;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Codes other than "0" and "05" end here.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await ActivateAccount(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Three codes count as success, and the body is parsed as
        /// RecoverPasswordResponse.
        /// </summary>
        public async Task<ServiceResponse> RecoverPassword(RecoverPasswordRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // "0", "00" and "01" are all returned as success with StatusCode OK
                            // and the same body. This method does not distinguish them.
                            if (codigoResultado == "0" || codigoResultado == "01" || codigoResultado == "00")
                            {
                                // Worked case: a reply of "01" yields Success true, StatusCode OK
                                // and this body, exactly as "0" does. "02" goes to
                                // PrepareErrorResponse.
                                var responseRecoverPassword = JsonConvert.DeserializeObject<RecoverPasswordResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseRecoverPassword;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every code outside "0", "00" and "01".
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await RecoverPassword(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "0" succeeds.
        /// </summary>
        public async Task<ServiceResponse> SetConsents(SetConsentsRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);
    
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model.
                                var responseSetConsents = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetConsents;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetConsents(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "0" succeeds.
        /// </summary>
        public async Task<ServiceResponse> SetAddress(SetAddressRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);
     
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // SetAddress posts to UPDATE_PATH, where AddAddress posts to CREATE_PATH.
                        // Both accept only "0".
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model.
                                var responseSetAddress = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetAddress;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetAddress(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. "0" or "00" succeed.
        /// </summary>
        public async Task<ServiceResponse> SendMail(SendMailRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);
 
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Both "00" and "0" count as success. "000" does not.
                            if (codigoResultado == "00" || codigoResultado == "0")
                            {
                                // Both accepted codes yield the same Response body with StatusCode
                                // OK, so the caller cannot tell "0" from "00" without reading the
                                // body.
                                var responseSendMail = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSendMail;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Every other code, "000" included.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SendMail(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. "0" succeeds, "01" is returned with Success false, and every
        /// other code goes to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> SetPassword(SetPasswordRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked cases: "0" gives Success true with StatusCode OK. "01" gives
                            // Success false with StatusCode Fail and the body attached. "02" goes
                            // to PrepareErrorResponse.
                            if (codigoResultado == "0")
                            {
                                var responseSetPassword = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetPassword;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else if(codigoResultado == "01")
                            {
                                // Even on this failure branch the reply is bound to Response, so
                                // the caller still receives its contents in ResponseBody.
                                var responseSetPassword = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetPassword;
                                serviceResponse.StatusCode = ResponseStatusCode.Fail;
                                // Success false here, where CheckCodeVerification keeps Success
                                // true for its own "01".
                                serviceResponse.Success = false;
                            }
                            else
                            {
                                // Codes other than "0" and "01".
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetPassword(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "0" succeeds.
        /// </summary>
        public async Task<ServiceResponse> SetProfile(SetProfileRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model.
                                var responseSetProfile = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetProfile;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetProfile(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "0" succeeds.
        /// </summary>
        public async Task<ServiceResponse> SetProfileMigration(SetProfileMigrationRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH, the same target SetProfile posts to, with a different
                        // request type.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model.
                                var responseSetProfileMigration = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetProfileMigration;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetProfileMigration(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "0" succeeds.
        /// </summary>
        public async Task<ServiceResponse> ChangePassword(ChangePasswordRequest request)
        {    
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model.
                                var responseChangePassword = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseChangePassword;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await ChangePassword(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Only "0" succeeds.
        /// </summary>
        public async Task<ServiceResponse> ChangeEmail(ChangeEmailRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);
                    
                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "0".
                            if (codigoResultado == "0")
                            {
                                // Bound to the general Response model.
                                var responseChangeEmail = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseChangeEmail;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await ChangeEmail(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Success is the text code "SUC001", so numeric codes such as
        /// "0" go to PrepareErrorResponse.
        /// </summary>
        public async Task<ServiceResponse> CheckClientNumber(CheckClientNumberRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            // Still read from CodigoResultado, even though the expected value is
                            // text rather than digits.
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked case: "SUC001" succeeds. "suc001" fails, because == is an
                            // ordinal, case-sensitive comparison.
                            if (codigoResultado == "SUC001")
                            {
                                // CheckClientNumberResponse is built only on success.
                                var responseCheckClientNumber = JsonConvert.DeserializeObject<CheckClientNumberResponse>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseCheckClientNumber;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await CheckClientNumber(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts to the update path. Success is the text code "SUC001", as in CheckClientNumber.
        /// </summary>
        public async Task<ServiceResponse> SetCBillInfo(SetCBillRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestClientRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact text "SUC001", as in CheckClientNumber.
                            if (codigoResultado == "SUC001")
                            {
                                // Bound to the general Response model, unlike CheckClientNumber's
                                // dedicated type.
                                var responseSetCBillInfo = JsonConvert.DeserializeObject<Response>(rs);
                                serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseSetCBillInfo;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await SetCBillInfo(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Success here is "1", so a "0" reply goes to PrepareErrorResponse. That is the reverse of
        /// most methods in this class.
        /// </summary>
        public async Task<ServiceResponse> VirtualInvoiceSendConfirmationMail(VirtualInvoiceSendConfirmationMailRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH.
                        var requestsendConfirmationMailRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestsendConfirmationMailRetrieve.Content.ReadAsStringAsync();
                        if (requestsendConfirmationMailRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Worked case: "1" succeeds. "0" and "01" go to PrepareErrorResponse.
                            if (codigoResultado == "1")
                            {
                                // VirtualInvoiceSendConfirmationEmailResponse is built only on
                                // success.
                                var responseVirtualInvoice = JsonConvert.DeserializeObject<VirtualInvoiceSendConfirmationEmailResponse>(rs);
                                serviceResponse.Message = requestsendConfirmationMailRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseVirtualInvoice;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestsendConfirmationMailRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat.
                            serviceResponse = await VirtualInvoiceSendConfirmationMail(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestsendConfirmationMailRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Same mapping as VirtualInvoiceSendConfirmationMail: only "1" succeeds, and "0" is
        /// treated as an error.
        /// </summary>
        public async Task<ServiceResponse> VirtualInvoiceModifyMail(VirtualInvoiceModifyEmailRequest request)
        {
            // Default object for the empty-token path.
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (GetNetworkStatus())
                {
                    var enviroment = ServicesConstants.SERVICE_URL[ServicesConstants.TYPE_SERVICE[GetType()]];

                    string token;
                    // Token step.
                    token = await CallToken(enviroment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClient(token);
                        var userRequest = JsonConvert.SerializeObject(request);
                        var content = new StringContent(userRequest, Encoding.UTF8, "application/json");
                        // UPDATE_PATH, the same target as the confirmation-mail method above.
                        var requestModifyMailRetrieve = await HttpClient.PostAsync(getURLServices(enviroment, ObjetctModelEnvironment.UPDATE_PATH), content);

                        string rs;
                        rs = await requestModifyMailRetrieve.Content.ReadAsStringAsync();
                        if (requestModifyMailRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            var responseReadApi = JObject.Parse(rs);
                            string codigoResultado = responseReadApi["Body"]["CodigoResultado"].ToString();
                            // Exact "1", as in VirtualInvoiceSendConfirmationMail.
                            if (codigoResultado == "1")
                            {
                                // VirtualInvoiceModifyEmailResponse is built only on success.
                                var responseVirtualInvoiceModify = JsonConvert.DeserializeObject<VirtualInvoiceModifyEmailResponse>(rs);
                                serviceResponse.Message = requestModifyMailRetrieve.StatusCode.ToString();
                                serviceResponse.ResponseBody = responseVirtualInvoiceModify;
                                serviceResponse.StatusCode = ResponseStatusCode.OK;
                                serviceResponse.Success = true;
                            }
                            else
                            {
                                // Error mapping on the tree.
                                serviceResponse = PrepareErrorResponse(serviceResponse, responseReadApi);
                            }
                        }
                        else if (requestModifyMailRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            ServiceDataManager.tokensServices[Instance.GetType()] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Single repeat, its result replacing this one.
                            serviceResponse = await VirtualInvoiceModifyMail(request);
                        }
                        else
                        {
                            // Non-200 path.
                            serviceResponse = PrepareHttpError(serviceResponse, requestModifyMailRetrieve);
                        }
                    }
                }
                else
                {
                    // Offline result.
                    serviceResponse = PrepareNoInternetResponse(serviceResponse);
                }
            }
            catch (Exception ex)
            {
                // Exception result.
                serviceResponse = PrepareReponseException(serviceResponse, ex);
            }

            // Single exit for this last method, as for every method in the class.
            return serviceResponse;
        }
    }
}
