/*
 * Wraps a set of account-migration HTTP endpoints in methods that return a ServiceResponse rather
 * than throwing. Each method checks the network first, then picks a ModelEnvironmentUID from the
 * ServicesConstants tables and gets a token through CallTokenUID. It hands that token to
 * PrepareClientUniqueId, sends the request on the shared HttpClient, and maps the HTTP status and
 * the body's own "code" field onto the response. The create, autologin and reverse-merge calls
 * POST a JSON body, while the account lookups send GET requests whose query string is built from
 * whichever identifiers the request carries. Every method except ReverseMergeAccount retries at
 * most once on a 401 after clearing the cached "migration" token, with the base class's
 * retryingAfterUnauthorized flag as the shared state. Offline and exception cases are mapped by
 * base-class helpers.
 */
using System;
using Microsoft.IdentityModel.Tokens;
using System.Threading.Tasks;
using Data.services.Result;
using System.Net.Http;
using Data.models.Environment;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using Data.services.Properties;
using Data.models.Response.User.Create;
using Data.models.Request.User.Create;
using Data.services.Caching;
using Data.services.Base;
using Data.models.Request.User.Retrieve;
using System.Web;

namespace Data.services.Delegate
{
	/// <summary>
	/// The private constructor stops callers from creating this type with new. The methods read
	/// configuration through Instance, whose runtime type is the key into
	/// ServicesConstants.TYPE_SERVICE_UID in most of them.
	/// </summary>
	public sealed class MigrationAccountServiceDelegate : ServiceBase<MigrationAccountServiceDelegate>
	{
        private MigrationAccountServiceDelegate()
        {
            
        }

        /// <summary>
        /// Creates or migrates an account by POSTing the serialized request to CREATE_PATH. Success
        /// needs both HTTP 200 and a body "code" of "200"; 409 and 400 bodies are mapped with
        /// Success false.
        /// </summary>
        public async Task<ServiceResponse> MigrationAccount(MigrationAccountBody request)
        {
			// Starts as a default response, and any path that assigns nothing returns it
			// unchanged. Two such paths are an empty token and a 200 whose body code is not "200".
			ServiceResponse response = new ServiceResponse();
			try
			{
				// When offline, no token is requested and PrepareNoInternetResponse fills in the
				// result.
				if (GetNetworkStatus())
				{
					var tipo = Instance.GetType();
					// This is a two-step lookup. The runtime type of Instance maps to a service
					// key in TYPE_SERVICE_UID, and that key selects the environment that
					// getURLServicesUID and the PRD checks read. A missing entry in either
					// dictionary throws KeyNotFoundException, which the catch below turns into an
					// error response.
					ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
					// The token is fetched on every call. An empty or null result skips the
					// request entirely and leaves the default response.
					string token = await CallTokenUID(modelEnvironment);

					if (!string.IsNullOrEmpty(token))
					{
						// Runs before PostAsync so the shared HttpClient is prepared with this
						// token and environment for the request that follows.
						PrepareClientUniqueId(token, modelEnvironment);
                        
                        // The request object becomes the whole body, serialized with Newtonsoft
                        // defaults and sent as UTF-8 application/json.
                        var json = JsonConvert.SerializeObject(request);
            
                        var content = new StringContent(json, Encoding.UTF8, "application/json");

                        // POSTs to the CREATE_PATH endpoint of the environment chosen above.
                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.CREATE_PATH), content);

                        // The body is read before the status is checked because the success,
                        // conflict and bad-request branches all parse it.
                        string responseAPI = await requestClientRetrieve.Content.ReadAsStringAsync();
                        // HTTP 200 alone is not success: the JSON must also carry "code" equal to
                        // "200". If the body has no "code" key, jsonCode["code"] is null and
                        // ToString throws, which ends in PrepareReponseException.
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonCode = JObject.Parse(responseAPI);
                            var code = jsonCode["code"].ToString();
                            // A 200 whose body code is anything else, for example "201", sets
                            // nothing, so the caller receives the default response.
                            if (code == "200")
                            {
                                // The same text is parsed a second time into the typed
                                // ResponseDTT, and its data, message and code are copied onto the
                                // response.
                                ResponseDTT responseCreateUser = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseCreateUser.data;
                                response.Message = responseCreateUser.message;
                                response.StatusCode = responseCreateUser.code;
                                response.Success = true;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Conflict)
                        {
                            // A 409 is mapped from the error shape: the errors member becomes
                            // ResponseBody, and the server's message and code are kept alongside
                            // Success false.
                            ResponseDTTError errorResponseCreateUser = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseCreateUser.errors;
                            response.Message = errorResponseCreateUser.message;
                            response.StatusCode = errorResponseCreateUser.code;
                            response.Success = false;
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            // A 400 is handled exactly like the 409 above, from the same
                            // ResponseDTTError shape.
                            ResponseDTTError errorResponseCreateUser = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseCreateUser.errors;
                            response.Message = errorResponseCreateUser.message;
                            response.StatusCode = errorResponseCreateUser.code;
                            response.Success = false;
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {

                            // Clearing the cached "migration" token forces CallTokenUID to fetch a
                            // new one. The whole call is then repeated once with the same request;
                            // a second 401 is mapped by PrepareHttpError.
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;
                            // Must be set before recursing; otherwise the nested call would see
                            // the flag still false and could recurse again on each 401.
                            retryingAfterUnauthorized.Value = true;
                            // The nested call's result replaces the whole response, so nothing
                            // assigned in this call survives.
                            response = await MigrationAccount(request);
                        }
                        else
                        {
                            // Every remaining status, including a 401 once the flag is set, is
                            // mapped by PrepareHttpError from the HTTP message alone without
                            // reading the body.
                            response = PrepareHttpError(response, requestClientRetrieve);
                        }
                    }
				}
				else
				{
					response = PrepareNoInternetResponse(response);
				}
			}
			catch (Exception ex)
			{
				// Any exception from the lookup tables, the token call, the network call or JSON
				// parsing is converted here into the returned response.
				response = PrepareReponseException(response, ex);
			}
			return response;
        }

        /// <summary>
        /// Looks up accounts with a GET to RETRIEVE_PATH, keyed by business id, personal id,
        /// username or a combination. The country and key arguments feed EncryptAndEncode in the
        /// non-PRD branches that call it. In the PRD business-id branch, country also decides
        /// whether the username is URL-encoded.
        /// </summary>
        public async Task<ServiceResponse> GetUserAccounts(GetUserAccountsRequest request, string country, string key="")
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    var tipo = Instance.GetType();
                    // The environment is chosen the same way as in MigrationAccount, from the type
                    // of Instance.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token = await CallTokenUID(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // Must run before the GetAsync calls below so the shared client carries
                        // this token.
                        PrepareClientUniqueId(token, modelEnvironment);

                        var json = JsonConvert.SerializeObject(request);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        // This is the base URL plus RETRIEVE_PATH. The query string is appended by
                        // hand, so any escaping comes only from the UrlEncode or EncryptAndEncode
                        // call around each value.
                        string pathGetUserAccounts = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.RETRIEVE_PATH);

                        HttpResponseMessage requestNewRequest;
                        // Branch order sets precedence. A non-empty businessId wins; otherwise an
                        // exactly empty username selects a personal-id lookup, an exactly empty
                        // personalId selects a username lookup, and anything else sends both. For
                        // example, businessId null, username "" and personalId "123" take the
                        // second branch. A null username or personalId is not equal to "", so it
                        // does not select those branches.
                        if (!string.IsNullOrEmpty(request.businessId))
                        {
                            if (modelEnvironment.PRD)
                            { 
                                // In production, only country "CO" has the username URL-encoded
                                // here. Every other country sends businessId, businessIdCountry
                                // and username as raw text.
                                if (country == "CO")
                                {
                                    requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + request.businessId + "&businessIdCountry=" + request.businessIdCountry + "&username=" + HttpUtility.UrlEncode(request.username));
                                }
                                else
                                {
                                    requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + request.businessId + "&businessIdCountry=" + request.businessIdCountry + "&username=" + request.username);
                                }
                            }
                            else
                            {
                                // Outside production, each of the three values goes through
                                // EncryptAndEncode with the caller's country and key, one call per
                                // parameter.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + EncryptAndEncode(request.businessId, country, key, modelEnvironment) + "&businessIdCountry=" + EncryptAndEncode(request.businessIdCountry, country, key, modelEnvironment) + "&username=" + EncryptAndEncode(request.username, country, key, modelEnvironment));
                            }
                        }
                        else if (request.username == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                // In production, the personal id and its country are appended as
                                // given, with no encoding.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                // Outside production, both personal-id values are passed through
                                // EncryptAndEncode.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?personalId=" + EncryptAndEncode(request.personalId, country, key, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncode(request.personalIdCountry, country, key, modelEnvironment));
                            }
                        }
                        else if (request.personalId == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                // UrlEncode turns characters such as '@' into %40 and spaces into
                                // '+', so they stay part of the username value instead of changing
                                // the query.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username));
                            }
                            else
                            {
                                // Outside production, the username goes through EncryptAndEncode
                                // instead of UrlEncode.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + EncryptAndEncode(request.username, country, key, modelEnvironment));
                            }
                        }
                        else
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                        }

                        // The body is read once, and the status branches below parse it as needed.
                        string responseAPI = await requestNewRequest.Content.ReadAsStringAsync();

                        // Uses the same status mapping as MigrationAccount, except that a 409 has
                        // no branch of its own and goes to PrepareHttpError.
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonCode = JObject.Parse(responseAPI);
                            var code = jsonCode["code"].ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseGetUserAccounts = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseGetUserAccounts.data;
                                response.Message = responseGetUserAccounts.message;
                                response.StatusCode = responseGetUserAccounts.code;
                                response.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.BadRequest)
                        {
                            ResponseDTTError errorResponseGetUserAccounts = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseGetUserAccounts.errors;
                            response.Message = errorResponseGetUserAccounts.message;
                            response.StatusCode = errorResponseGetUserAccounts.code;
                            response.Success = false;
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {

                            // Clears the shared "migration" token entry, then repeats the lookup
                            // with identical request, country and key.
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;
                            // Set before the nested call so that a repeated 401 inside it reaches
                            // PrepareHttpError.
                            retryingAfterUnauthorized.Value = true;
                            response = await GetUserAccounts(request, country, key);
                        }
                        else
                        {
                            // Non-200 and non-400 statuses, including a second 401, are mapped
                            // from the HTTP message by PrepareHttpError.
                            response = PrepareHttpError(response, requestNewRequest);
                        }
                    }
                }
                else
                {
                    response = PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookups, the network or JSON parsing are converted into the
                // returned response.
                response = PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Runs the same lookups as GetUserAccounts, but the environment comes from the fixed key
        /// 11 in SERVICE_URL_UID rather than from the type of Instance. The token, URL and PRD flag
        /// therefore all belong to whatever that entry configures.
        /// </summary>
        public async Task<ServiceResponse> GetUserKeyIdAccounts(GetUserAccountsRequest request, string country, string key = "")
        {
            ServiceResponse response = new ServiceResponse();
            try
            {


                if (GetNetworkStatus())
                {
                    int servicio = 11;
                    int polling = ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()];
                    // The fixed key is used directly, so a missing entry for 11 throws
                    // KeyNotFoundException and ends in the catch.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[servicio];
                    // The token is requested for the same environment that the URL is built from
                    // below.
                    string token = await CallTokenUID(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);

                        var json = JsonConvert.SerializeObject(request);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        string pathGetUserAccounts = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.RETRIEVE_PATH);

                        HttpResponseMessage requestNewRequest;
                        // Uses the same branch precedence as GetUserAccounts: a non-empty
                        // businessId first, then an exactly empty username, then an exactly empty
                        // personalId.
                        if (!string.IsNullOrEmpty(request.businessId))
                        {
                            if (modelEnvironment.PRD)
                            {
                                // Unlike GetUserAccounts, there is no country check here. In
                                // production, all three business values, including username, are
                                // sent without encoding.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + request.businessId + "&businessIdCountry=" + request.businessIdCountry + "&username=" + request.username);
                            }
                            else
                            {
                                // Outside production, each business value is passed through
                                // EncryptAndEncode with country and key.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + EncryptAndEncode(request.businessId, country, key, modelEnvironment) + "&businessIdCountry=" + EncryptAndEncode(request.businessIdCountry, country, key, modelEnvironment) + "&username=" + EncryptAndEncode(request.username, country, key, modelEnvironment));
                            }
                        }
                        else if (request.username == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?personalId=" + EncryptAndEncode(request.personalId, country, key, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncode(request.personalIdCountry, country, key, modelEnvironment));
                            }
                        }
                        else if (request.personalId == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                // In production, only the username is URL-encoded.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username));
                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + EncryptAndEncode(request.username, country, key, modelEnvironment));
                            }
                        }
                        else
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);

                            }
                            else
                            {
                                // In the combined case outside production, all three values are
                                // passed through EncryptAndEncode.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + EncryptAndEncode(request.username, country, key, modelEnvironment) + "&personalId=" + EncryptAndEncode(request.personalId, country, key, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncode(request.personalIdCountry, country, key, modelEnvironment));
                            }
                        }

                        // Read before the status check because the 200 and 400 branches both parse
                        // the body.
                        string responseAPI = await requestNewRequest.Content.ReadAsStringAsync();

                        // A 200 needs a body "code" of "200" to count as success; any other code
                        // leaves the default response.
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonCode = JObject.Parse(responseAPI);
                            var code = jsonCode["code"].ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseGetUserAccounts = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseGetUserAccounts.data;
                                response.Message = responseGetUserAccounts.message;
                                response.StatusCode = responseGetUserAccounts.code;
                                response.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.BadRequest)
                        {
                            ResponseDTTError errorResponseGetUserAccounts = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseGetUserAccounts.errors;
                            response.Message = errorResponseGetUserAccounts.message;
                            response.StatusCode = errorResponseGetUserAccounts.code;
                            response.Success = false;
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {
                            // Clears the "migration" token entry and repeats the lookup once with
                            // the same arguments.
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            response = await GetUserKeyIdAccounts(request, country, key);
                        }
                        else
                        {
                            // Any other status is mapped by PrepareHttpError, and a 401 reaches
                            // this point when the retry flag is already set.
                            response = PrepareHttpError(response, requestNewRequest);
                        }
                    }
                }
                else
                {
                    response = PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Variant of the account lookup that takes a region. Non-PRD values go through
        /// EncryptAndEncodeForBrazilRegions with that region instead of country and key. The branch
        /// precedence and the status mapping, with no 409 branch, match GetUserAccounts.
        /// </summary>
        public async Task<ServiceResponse> GetUserAccountsForBrazilRegions(GetUserAccountsRequest request, string region)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {


                if (GetNetworkStatus())
                {
                    var tipo = Instance.GetType();
                    // The environment is chosen from the type of Instance, as in GetUserAccounts.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token = await CallTokenUID(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        PrepareClientUniqueId(token, modelEnvironment);

                        var json = JsonConvert.SerializeObject(request);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        string pathGetUserAccounts = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.RETRIEVE_PATH);

                        HttpResponseMessage requestNewRequest;
                        // A non-empty businessId takes precedence over the personal-id and
                        // username forms.
                        if (!string.IsNullOrEmpty(request.businessId))
                        {
                            if (modelEnvironment.PRD)
                            {
                                // Production business lookups send all three values raw, including
                                // the username.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + request.businessId + "&businessIdCountry=" + request.businessIdCountry + "&username=" + request.username);
                            }
                            else
                            {
                                // Outside production, each business value is encrypted and encoded
                                // for the given region.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?businessId=" + EncryptAndEncodeForBrazilRegions(request.businessId, region, modelEnvironment) + "&businessIdCountry=" + EncryptAndEncodeForBrazilRegions(request.businessIdCountry, region, modelEnvironment) + "&username=" + EncryptAndEncodeForBrazilRegions(request.username, region, modelEnvironment));
                            }
                        }
                        else if (request.username == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                            else
                            {
                                // Outside production, both personal-id values go through the
                                // region-based encoder.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?personalId=" + EncryptAndEncodeForBrazilRegions(request.personalId, region, modelEnvironment) + "&personalIdCountry=" + EncryptAndEncodeForBrazilRegions(request.personalIdCountry, region, modelEnvironment));
                            }
                        }
                        else if (request.personalId == "")
                        {
                            if (modelEnvironment.PRD)
                            {
                                // In production, a username-only lookup URL-encodes the username.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username));
                            }
                            else
                            {
                                // Outside production, the username goes through the region-based
                                // encoder instead.
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + EncryptAndEncodeForBrazilRegions(request.username, region, modelEnvironment));
                            }
                        }
                        else
                        {
                            if (modelEnvironment.PRD)
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);

                            }
                            else
                            {
                                requestNewRequest = await HttpClient.GetAsync(pathGetUserAccounts + "?username=" + HttpUtility.UrlEncode(request.username) + "&personalId=" + request.personalId + "&personalIdCountry=" + request.personalIdCountry);
                            }
                        }

                        // The body is read once and parsed only in the 200 and 400 branches.
                        string responseAPI = await requestNewRequest.Content.ReadAsStringAsync();

                        // Success again needs both HTTP 200 and a body "code" of "200".
                        if (requestNewRequest.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonCode = JObject.Parse(responseAPI);
                            var code = jsonCode["code"].ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseGetUserAccounts = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseGetUserAccounts.data;
                                response.Message = responseGetUserAccounts.message;
                                response.StatusCode = responseGetUserAccounts.code;
                                response.Success = true;
                            }
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.BadRequest)
                        {
                            ResponseDTTError errorResponseGetUserAccounts = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseGetUserAccounts.errors;
                            response.Message = errorResponseGetUserAccounts.message;
                            response.StatusCode = errorResponseGetUserAccounts.code;
                            response.Success = false;
                        }
                        else if (requestNewRequest.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {

                            // Clears the shared "migration" token entry so that the repeated call
                            // below obtains a new one.
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            // Repeats the lookup with the same request and region; the flag set
                            // above keeps this from happening twice.
                            response = await GetUserAccountsForBrazilRegions(request, region);
                        }
                        else
                        {
                            // All remaining statuses are mapped by PrepareHttpError from the HTTP
                            // message.
                            response = PrepareHttpError(response, requestNewRequest);
                        }
                    }
                }
                else
                {
                    response = PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// POSTs the serialized request to AUTOLOGIN_PATH. Unlike MigrationAccount, a 200 whose
        /// body code differs from "200" is still mapped from ResponseDTT with Success false, so the
        /// caller sees the server's message and code. A 409 has no branch here.
        /// </summary>
        public async Task<ServiceResponse> MigrationAutologin(MigrationAutologinRequest request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    var tipo = Instance.GetType();
                    // The environment and token are obtained the same way as in MigrationAccount.
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token = await CallTokenUID(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // Prepares the shared client with the token before the POST below.
                        PrepareClientUniqueId(token, modelEnvironment);

                        var json = JsonConvert.SerializeObject(request);

                        var content = new StringContent(json, Encoding.UTF8, "application/json");

                        // Sends the JSON body to the autologin path of the selected environment.
                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.AUTOLOGIN_PATH), content);

                        string responseAPI = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // A missing "code" key throws when ToString is called and is handled
                            // by the catch.
                            JObject jsonCode = JObject.Parse(responseAPI);
                            var code = jsonCode["code"].ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseCreateUser = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseCreateUser.data;
                                response.Message = responseCreateUser.message;
                                response.StatusCode = responseCreateUser.code;
                                response.Success = true;
                            }
                            else
                            {
                                // The body is deserialized as ResponseDTT, not the error shape,
                                // because it arrived with HTTP 200.
                                ResponseDTT responseCreateUser = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseCreateUser.data;
                                response.Message = responseCreateUser.message;
                                response.StatusCode = responseCreateUser.code;
                                response.Success = false;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            // A 400 reads the error shape, taking its errors member as the
                            // response body.
                            ResponseDTTError errorResponseCreateUser = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseCreateUser.errors;
                            response.Message = errorResponseCreateUser.message;
                            response.StatusCode = errorResponseCreateUser.code;
                            response.Success = false;
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.Unauthorized && !retryingAfterUnauthorized.Value)
                        {

                            // Clears the shared "migration" token and repeats the autologin once
                            // with the same request.
                            ServiceDataManager.tokensServicesUniqueId["migration"] = string.Empty;
                            retryingAfterUnauthorized.Value = true;
                            response = await MigrationAutologin(request);
                        }
                        else
                        {
                            // Any other status, including a 409 or a second 401, is mapped by
                            // PrepareHttpError.
                            response = PrepareHttpError(response, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    response = PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                response = PrepareReponseException(response, ex);
            }
            return response;
        }

        /// <summary>
        /// POSTs the serialized request to ASSOCIATE_PATH and uses the same body-code handling as
        /// MigrationAutologin. It has no 401 branch, so an expired token goes straight to
        /// PrepareHttpError and is not refreshed by this method.
        /// </summary>
        public async Task<ServiceResponse> ReverseMergeAccount(ReverseMergeRequest request)
        {
            ServiceResponse response = new ServiceResponse();
            try
            {
                if (GetNetworkStatus())
                {
                    var tipo = Instance.GetType();
                    ModelEnvironmentUID modelEnvironment = ServicesConstants.SERVICE_URL_UID[ServicesConstants.TYPE_SERVICE_UID[Instance.GetType()]];
                    string token = await CallTokenUID(modelEnvironment);

                    if (!string.IsNullOrEmpty(token))
                    {
                        // The shared client must be prepared with the token before the POST.
                        PrepareClientUniqueId(token, modelEnvironment);

                        var json = JsonConvert.SerializeObject(request);

                        var content = new StringContent(json, Encoding.UTF8, "application/json");

                        // Sends the JSON body to the associate path of the environment chosen from
                        // the type of Instance.
                        HttpResponseMessage requestClientRetrieve = await HttpClient.PostAsync(getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.ASSOCIATE_PATH), content);

                        string responseAPI = await requestClientRetrieve.Content.ReadAsStringAsync();
                        if (requestClientRetrieve.StatusCode == HttpStatusCode.OK)
                        {
                            // The body's "code" decides Success within a 200, and a missing key
                            // throws into the catch.
                            JObject jsonCode = JObject.Parse(responseAPI);
                            var code = jsonCode["code"].ToString();
                            if (code == "200")
                            {
                                ResponseDTT responseCreateUser = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseCreateUser.data;
                                response.Message = responseCreateUser.message;
                                response.StatusCode = responseCreateUser.code;
                                response.Success = true;
                            }
                            else
                            {
                                // A non-"200" body code still yields the server's data, message
                                // and code, with Success false.
                                ResponseDTT responseCreateUser = JsonConvert.DeserializeObject<ResponseDTT>(responseAPI);
                                response.ResponseBody = responseCreateUser.data;
                                response.Message = responseCreateUser.message;
                                response.StatusCode = responseCreateUser.code;
                                response.Success = false;
                            }
                        }
                        else if (requestClientRetrieve.StatusCode == HttpStatusCode.BadRequest)
                        {
                            // A 400 takes the errors member of the error shape as the response
                            // body.
                            ResponseDTTError errorResponseCreateUser = JsonConvert.DeserializeObject<ResponseDTTError>(responseAPI);
                            response.ResponseBody = errorResponseCreateUser.errors;
                            response.Message = errorResponseCreateUser.message;
                            response.StatusCode = errorResponseCreateUser.code;
                            response.Success = false;
                        }
                        else
                        {
                            // Covers a 401 as well as every other status that is neither 200 nor
                            // 400.
                            response = PrepareHttpError(response, requestClientRetrieve);
                        }
                    }
                }
                else
                {
                    response = PrepareNoInternetResponse(response);
                }
            }
            catch (Exception ex)
            {
                // Any exception is converted by PrepareReponseException, so callers always receive
                // a response object.
                response = PrepareReponseException(response, ex);
            }
            return response;
        }
    }
}
