/*
 * Serves as the shared base for singleton HTTP service classes, where each closed ServiceBase<T>
 * holds its own lazily built instance of T, its own token client and its own main HttpClient.
 * Before a call, a service gets a bearer token through a CallToken variant. That variant reads a
 * per-service-type cache in ServiceDataManager keyed by Instance.GetType() and, when needed, calls
 * a GetToken variant. The GetToken variant checks connectivity, posts a form-encoded
 * client-credentials request built by a PrepareTokenRequest variant, and stores the parsed
 * access_token. A Prepare* method then wipes and rewrites the shared client's default headers, so
 * it must come right before the send it belongs to. The file also composes endpoint URLs from
 * environment models, AES-encrypts text into Base64Url strings, and fills ServiceResponse objects
 * with fixed error codes.
 */
using Data.models.Environment;
using static Data.models.Security.SSLPinningKeys;
using Data.services.Caching;
using Data.services.Result;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static Data.services.Properties.ServicesConstants;

namespace Data.services.Base
{
    public abstract class ServiceBase<T> : MasterBase where T : class
    {
        /// <summary>
        /// The Lazy&lt;T&gt; built from a factory alone is thread-safe, so every thread sees one
        /// instance of T, created on the first read of Instance; as a static of a generic type,
        /// there is one per closed ServiceBase&lt;T&gt;.
        /// </summary>
        private static readonly Lazy<T> sInstance = new Lazy<T>(() => CreateInstanceOfT());
        // Set in the flow of a call repeated after a 401, so that the repeat is made only once; one
        // per delegate, as each closed ServiceBase<T> has its own.
        protected static readonly AsyncLocal<bool> retryingAfterUnauthorized = new AsyncLocal<bool>();
        /// <summary>
        /// Every GetToken variant replaces this with a new HttpClient before sending, so this first
        /// value serves only until the first token request.
        /// </summary>
        private static HttpClient tokenClient = new HttpClient();
        /// <summary>
        /// Built once per closed type when the type initializes, with no pinning list; SetSSLValues
        /// is the only method here that swaps it, and the Prepare* methods mutate its default
        /// headers in place.
        /// </summary>
        private static HttpClient httpClient = ServicePointConfiguration.config(null);

        public static T Instance
        {
            get
            {
                return sInstance.Value;
            }
        }

        private static T CreateInstanceOfT()
        {
            // The true argument lets Activator use a non-public parameterless constructor, so T
            // may hide its constructor and still be built here; a T without a parameterless
            // constructor makes the first Instance read throw.
            return Activator.CreateInstance(typeof(T), true) as T;
        }

        public void SetSSLValues(List<DomainList> SSLValues = null)
        {
            // Although this is an instance method, it replaces the static client that every caller
            // of this closed type shares. Headers set earlier by a Prepare* method stay on the old
            // client, so a Prepare* call has to follow before the next request.
            httpClient = ServicePointConfiguration.config(SSLValues);
        }

        internal async Task<string> CallToken(ModelEnvironment modelEnvironment)
        {
            // Tokens are cached per concrete service type. A null or empty entry triggers a fetch,
            // and any other value is returned without a network call, whatever its age.
            string bearedToken = ServiceDataManager.tokensServices[Instance.GetType()];

            if (string.IsNullOrEmpty(bearedToken))
            {
                // If the fetch fails, bearedToken keeps the null or empty cached value and that is
                // what the caller receives, so callers must check the result themselves.
                var requestToken = await GetToken(modelEnvironment);

                if (requestToken.Success)
                {
                    bearedToken = requestToken.ResponseBody.ToString();
                    // GetToken has already stored this same value under the same key on success,
                    // so both writes leave the cache agreeing with the returned token.
                    ServiceDataManager.tokensServices[Instance.GetType()] = bearedToken;
                }
            }

            return bearedToken;
        }

        internal async Task<string> CallTokenUID(ModelEnvironmentUID modelEnvironment)
        {
            // Unlike CallToken, this reads the UID cache and then fetches a new token on every
            // call; the cached value is returned only when the fetch fails.
            string bearedToken = ServiceDataManager.tokensServicesUID[Instance.GetType()];
            var requestToken = await GetTokenUID(modelEnvironment);

            if (requestToken.Success)
            {
                bearedToken = requestToken.ResponseBody.ToString();
                ServiceDataManager.tokensServicesUID[Instance.GetType()] = bearedToken;
            }

            return bearedToken;
        }

        internal async Task<string> CallTokenSelfReading(ModelEnvironmentSelfReading modelEnvironment)
        {
            // This reads and writes the same tokensServices dictionary and key as CallToken, so
            // for one service type a token fetched by either method is reused by the other.
            string bearedToken = ServiceDataManager.tokensServices[Instance.GetType()];

            if (string.IsNullOrEmpty(bearedToken))
            {
                var requestToken = await GetTokenSelfReading(modelEnvironment);

                if (requestToken.Success)
                {
                    bearedToken = requestToken.ResponseBody.ToString();
                    ServiceDataManager.tokensServices[Instance.GetType()] = bearedToken;
                }
            }

            return bearedToken;
        }

        /// <summary>
        /// Returns a ServiceResponse rather than throwing, and it can fail in three ways. A
        /// non-success HTTP reply gives Message set to the reply body and StatusCode set to the
        /// HTTP code, for example 401. No network gives a fixed message with
        /// ResponseStatusCode.Fail. Any exception gives StatusCode -999.
        /// </summary>
        internal async Task<ServiceResponse> GetToken(ModelEnvironment modelEnvironment)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (this.GetNetworkStatus())
                {
                    // The URL and credential set both follow modelEnvironment.PRD, so production
                    // and test tokens are never requested with each other's credentials.
                    var request = PrepareTokenRequest(modelEnvironment);

                    // The request URI from getURLServices normally starts with a full host, and an
                    // absolute request URI takes precedence over BaseAddress.
                    tokenClient = new HttpClient();
                    tokenClient.BaseAddress = new System.Uri("https://api-prod.example");
                    var responseService = await tokenClient.SendAsync(request);

                    if (responseService.IsSuccessStatusCode)
                    {
                        var stringToken = await responseService.Content.ReadAsStringAsync();
                        var stringTokenJson = stringToken;
                        // JObject.Parse throws on a body that is not JSON, and a reply without
                        // access_token yields a null token whose ToString throws; both land in the
                        // catch below as -999.
                        var bearedToken = JObject.Parse(stringTokenJson)["access_token"].ToString();
                        // Writing the cache here means that a successful fetch is visible to other
                        // callers of this service type even when GetToken is called without
                        // CallToken.
                        ServiceDataManager.tokensServices[Instance.GetType()] = bearedToken;
                        serviceResponse.ResponseBody = bearedToken;
                        serviceResponse.Success = true;
                    }
                    else
                    {
                        var error = await responseService.Content.ReadAsStringAsync();
                        serviceResponse.Message = error;
                        serviceResponse.StatusCode = (int)responseService.StatusCode;
                        serviceResponse.Success = false;
                    }
                }
                else
                {
                    serviceResponse.Message = "Dispositivo sin conexión a internet";
                    serviceResponse.ResponseBody = string.Empty;
                    serviceResponse.StatusCode = ResponseStatusCode.Fail;
                    serviceResponse.Success = false;
                }
            }
            catch (Exception ex)
            {
                // Message is null when the exception has no inner exception; the outer message is
                // carried in ResponseBody instead.
                serviceResponse.Message = ex.InnerException?.ToString();
                serviceResponse.ResponseBody = ex.Message;
                serviceResponse.StatusCode = -999;
                serviceResponse.Success = false;
            }

            return serviceResponse;
        }

        /// <summary>
        /// Follows the same flow and failure codes as GetToken, but builds its request with
        /// PrepareTokenRequestUID and caches into tokensServicesUID.
        /// </summary>
        internal async Task<ServiceResponse> GetTokenUID(ModelEnvironmentUID modelEnvironment)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (this.GetNetworkStatus())
                {
                    var request = PrepareTokenRequestUID(modelEnvironment);

                    tokenClient = new HttpClient();
                    tokenClient.BaseAddress = new Uri("https://api-prod.example");

                    var responseService = await tokenClient.SendAsync(request);

                    if (responseService.IsSuccessStatusCode)
                    {
                        var stringToken = await responseService.Content.ReadAsStringAsync();
                        var stringTokenJson = stringToken;
                        var bearedToken = JObject.Parse(stringTokenJson)["access_token"].ToString();

                        // Only the UID cache is updated, so tokens for the UID flow and the
                        // standard flow of one service type are kept apart.
                        ServiceDataManager.tokensServicesUID[Instance.GetType()] = bearedToken;
                        serviceResponse.ResponseBody = bearedToken;
                        serviceResponse.Success = true;
                    }
                    else
                    {
                        var error = await responseService.Content.ReadAsStringAsync();
                        serviceResponse.Message = error;
                        serviceResponse.StatusCode = (int)responseService.StatusCode;
                        serviceResponse.Success = false;
                    }
                }
                else
                {
                    serviceResponse.Message = "Dispositivo sin conexión a internet";
                    serviceResponse.ResponseBody = string.Empty;
                    serviceResponse.StatusCode = ResponseStatusCode.Fail;
                    serviceResponse.Success = false;
                }
            }
            catch (Exception ex)
            {
                serviceResponse.Message = ex.InnerException?.ToString();
                serviceResponse.ResponseBody = ex.Message;
                serviceResponse.StatusCode = -999;
                serviceResponse.Success = false;
            }

            return serviceResponse;
        }

        /// <summary>
        /// Follows the same flow as GetToken but builds its request from the self-reading
        /// environment model. It stores into the standard tokensServices cache, which is shared
        /// with CallToken.
        /// </summary>
        internal async Task<ServiceResponse> GetTokenSelfReading(ModelEnvironmentSelfReading modelEnvironment)
        {
            ServiceResponse serviceResponse = new ServiceResponse();

            try
            {
                if (this.GetNetworkStatus())
                {
                    var request = PrepareTokenRequestSelfReading(modelEnvironment);

                    tokenClient = new HttpClient();
                    tokenClient.BaseAddress = new System.Uri("https://api-prod.example");
                    var responseService = await tokenClient.SendAsync(request);

                    if (responseService.IsSuccessStatusCode)
                    {
                        var stringToken = await responseService.Content.ReadAsStringAsync();
                        var stringTokenJson = stringToken;
                        var bearedToken = JObject.Parse(stringTokenJson)["access_token"].ToString();
                        ServiceDataManager.tokensServices[Instance.GetType()] = bearedToken;
                        serviceResponse.ResponseBody = bearedToken;
                        serviceResponse.Success = true;
                    }
                    else
                    {
                        var error = await responseService.Content.ReadAsStringAsync();
                        serviceResponse.Message = error;
                        serviceResponse.StatusCode = (int)responseService.StatusCode;
                        serviceResponse.Success = false;
                    }

                }
                else
                {
                    serviceResponse.Message = "Dispositivo sin conexión a internet";
                    serviceResponse.ResponseBody = string.Empty;
                    serviceResponse.StatusCode = ResponseStatusCode.Fail;
                    serviceResponse.Success = false;
                }
            }
            catch (Exception ex)
            {
                serviceResponse.Message = ex.InnerException?.ToString();
                serviceResponse.ResponseBody = ex.Message;
                serviceResponse.StatusCode = -999;
                serviceResponse.Success = false;
            }

            return serviceResponse;
        }

        internal HttpRequestMessage PrepareTokenRequest(ModelEnvironment modelEnvironment)
        {
            string url = string.Empty;
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            if (modelEnvironment.PRD)
            {
                url = getURLServices(modelEnvironment, ObjetctModelEnvironment.BASE_PATH_PRD);
                keyValues = keyValuesPRD();
            }
            else
            {
                url = getURLServices(modelEnvironment, ObjetctModelEnvironment.BASE_PATH_UAT);
                keyValues = keyValuesUAT();
            }

            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Method = HttpMethod.Post;
            // FormUrlEncodedContent writes the pairs as an application/x-www-form-urlencoded body,
            // escaping reserved characters in each key and value.
            request.Content = new FormUrlEncodedContent(keyValues);

            return request;
        }

        /// <summary>
        /// Both branches use the same BASE_PATH, so PRD only picks which credential list is sent;
        /// the host still changes with PRD inside getURLServicesUID.
        /// </summary>
        internal HttpRequestMessage PrepareTokenRequestUID(ModelEnvironmentUID modelEnvironment)
        {
            string url = string.Empty;
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            if (modelEnvironment.PRD)
            {
                url = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.BASE_PATH);
                keyValues = keyValuesPRDUID();
            }
            else
            {
                url = getURLServicesUID(modelEnvironment, ObjetctModelEnvironmentUID.BASE_PATH);
                keyValues = keyValuesUATUID();
            }

            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Method = HttpMethod.Post;
            request.Content = new FormUrlEncodedContent(keyValues);

            return request;
        }

        /// <summary>
        /// Mirrors PrepareTokenRequest and uses the same keyValuesPRD and keyValuesUAT credential
        /// lists, but takes its paths from the self-reading environment model.
        /// </summary>
        internal HttpRequestMessage PrepareTokenRequestSelfReading(ModelEnvironmentSelfReading modelEnvironment)
        {
            string url = string.Empty;
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            if (modelEnvironment.PRD)
            {
                url = getURLServicesSelfReading(modelEnvironment, ObjetctModelEnvironmentSelfReading.BASE_PATH_PRD);
                keyValues = keyValuesPRD();
            }
            else
            {
                url = getURLServicesSelfReading(modelEnvironment, ObjetctModelEnvironmentSelfReading.BASE_PATH_UAT);
                keyValues = keyValuesUAT();
            }

            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Method = HttpMethod.Post;
            request.Content = new FormUrlEncodedContent(keyValues);

            return request;
        }

        /// <summary>
        /// Builds a password-grant form with the user's own username and password and openid scope,
        /// sent to the fixed non-production accounts host; form encoding escapes characters such as
        /// '&amp;' or '=' in the password.
        /// </summary>
        public HttpRequestMessage PrepareLoginRequest(string username, string password)
        {
            var url = "https://accounts-coll.example:9443/oauth2/authorize";

            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            keyValues.Add(new KeyValuePair<string, string>("client_id", "<CLIENT_ID_CL_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<CLIENT_SECRET_CL_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "password"));
            keyValues.Add(new KeyValuePair<string, string>("username", username));
            keyValues.Add(new KeyValuePair<string, string>("password", password));
            keyValues.Add(new KeyValuePair<string, string>("scope", "openid"));

            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Method = HttpMethod.Post;
            request.Content = new FormUrlEncodedContent(keyValues);

            return request;
        }

        /// <summary>
        /// Builds the same form as PrepareLoginRequest, but with the production credential pair and
        /// the production accounts host.
        /// </summary>
        public HttpRequestMessage PrepareLoginRequestProd(string username, string password)
        {
            var url = "https://accounts.example/oauth2/authorize";

            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            keyValues.Add(new KeyValuePair<string, string>("client_id", "<CLIENT_ID_CL_PRD>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<CLIENT_SECRET_CL_PRD>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "password"));
            keyValues.Add(new KeyValuePair<string, string>("username", username));
            keyValues.Add(new KeyValuePair<string, string>("password", password));
            keyValues.Add(new KeyValuePair<string, string>("scope", "openid"));

            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Method = HttpMethod.Post;
            request.Content = new FormUrlEncodedContent(keyValues);

            return request;
        }

        /// <summary>
        /// The key is picked from the environment and country, then the text is AES-encrypted and
        /// Base64Url-encoded. In production only CL and PE take stringToEncode as the key, and
        /// other countries keep the starting value. Outside production CL, PE, CO and BR take it.
        /// ASCII gives one byte per character, so the key string must be 16, 24 or 32 characters
        /// long; a 32-character string gives AES-256.
        /// </summary>
        public string EncryptAndEncode(string text, string country, string stringToEncode, ModelEnvironmentUID modelEnvironment)
        {
            var serviceAgentCode = Encoding.ASCII.GetBytes(string.Empty);


            if (modelEnvironment.PRD)
            {
                if (country == "CL" || country == "PE")
                {
                    serviceAgentCode = Encoding.ASCII.GetBytes(stringToEncode);
                }
            }
            else
            {
                // Only an exact empty string is replaced here. A null stringToEncode passes
                // through, and for CL, PE, CO or BR, Encoding.ASCII.GetBytes(null) then throws
                // ArgumentNullException.
                if (stringToEncode == "")
                {
                    stringToEncode = "PLACEHOLDER_DEFAULT_AES_KEY_0001";
                }

                // Country codes match exactly and are case-sensitive, so "cl" takes none of these
                // branches.
                if (country == "CL" || country == "PE" || country == "CO" || country == "BR")
                {
                    serviceAgentCode = Encoding.ASCII.GetBytes(stringToEncode);
                }
            }

            var encrypted = EncryptStringToBytes_Aes(text, serviceAgentCode);
            // Base64Url swaps '+' for '-' and '/' for '_' and drops the '=' padding, so the result
            // can go into a URL or header without further escaping.
            var encryptedandencoded = Base64UrlEncoder.Encode(encrypted);

            return encryptedandencoded;
        }

        /// <summary>
        /// Chooses the key by Brazilian region and environment, then runs the same
        /// encrypt-and-encode steps as EncryptAndEncode.
        /// </summary>
        public string EncryptAndEncodeForBrazilRegions(string text, string region, ModelEnvironmentUID modelEnvironment)
        {
            var serviceAgentCode = Encoding.ASCII.GetBytes("PLACEHOLDER_BRAZIL_AES_KEY_00002");

            if (modelEnvironment.PRD)
            {
                switch (region)
                {
                    case "CEA":
                        serviceAgentCode = Encoding.ASCII.GetBytes("");
                        break;
                    case "RIO":
                        serviceAgentCode = Encoding.ASCII.GetBytes("");
                        break;
                    default:
                        serviceAgentCode = Encoding.ASCII.GetBytes("");
                        break;
                }
            }
            else
            {
                // Outside production, CEA and RIO each have a key of their own, and any other
                // region string falls to the default key.
                switch (region)
                {
                    case "CEA":
                        serviceAgentCode = Encoding.ASCII.GetBytes("PLACEHOLDER_CEA_AES_KEY_00000003");
                        break;
                    case "RIO":
                        serviceAgentCode = Encoding.ASCII.GetBytes("PLACEHOLDER_RIO_AES_KEY_00000004");
                        break;
                    default:
                        serviceAgentCode = Encoding.ASCII.GetBytes("PLACEHOLDER_REGION_AES_KEY_00005");
                        break;
                }
            }

            var encrypted = EncryptStringToBytes_Aes(text, serviceAgentCode);
            var encryptedandencoded = Base64UrlEncoder.Encode(encrypted);

            return encryptedandencoded;
        }

        //
        //Método que encripta un texto con el serviceAgentCode
        //
        private static byte[] EncryptStringToBytes_Aes(string plainText, byte[] key)
        {
            // ECB and PKCS7 padding are used, so the output length is the UTF-8 length of the text
            // rounded up to the next multiple of 16. For example, 3 bytes give 16 bytes of output,
            // and 20 bytes give 32.
            byte[] encrypted;

            using (AesManaged aesAlg = new AesManaged())
            {
                // ECB encrypts each 16-byte block on its own and ignores the IV. The key length
                // comes from the array assigned to Key, which resets KeySize to match; a length
                // other than 16, 24 or 32 bytes throws CryptographicException there.
                aesAlg.Mode = CipherMode.ECB;//por defecto se usa 256bits
                aesAlg.IV = new byte[16];
                aesAlg.Key = key;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // A CryptoStream in write mode encrypts whatever is written through it into
                    // msEncrypt.
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter over a stream defaults to UTF-8 without a byte-order mark,
                        // so only the text's own bytes are encrypted.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }

                        // This must run after the writer's using block closes. Closing flushes the
                        // writer and disposes the CryptoStream, which writes the padded final
                        // block; read earlier, the last block would be missing. ToArray still
                        // works even though that disposal also closed msEncrypt.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }

        /// <summary>
        /// The token URL is found in two steps: this service type maps through TYPE_SERVICE to a
        /// key, and that key maps through SERVICE_OAUTH_URL_UAT to a URL. Both tables come from
        /// ServicesConstants.
        /// </summary>
        private HttpRequestMessage PrepareTokenUATRequest()
        {
            string url = SERVICE_OAUTH_URL_UAT[TYPE_SERVICE[Instance.GetType()]];
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            keyValues.Add(new KeyValuePair<string, string>("client_id", "<API_CLIENT_ID_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<API_CLIENT_SECRET_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));

            var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Method = HttpMethod.Post;
            request.Content = new FormUrlEncodedContent(keyValues);

            return request;
        }

        internal static string getURLServices(ModelEnvironment modelEnvironment, ObjetctModelEnvironment url)
        {
            var stringResult = BackendUrl ?? (modelEnvironment.PRD ? "https://api-prod.example" : "https://api-qual.example");


            switch (url)
            {
                case ObjetctModelEnvironment.BASE_PATH_PRD:
                    stringResult += modelEnvironment.BASE_PATH_PRD;
                    break;
                case ObjetctModelEnvironment.BASE_PATH_UAT:
                    stringResult += modelEnvironment.BASE_PATH_UAT;
                    break;
                case ObjetctModelEnvironment.UPDATE_PATH:
                    stringResult += modelEnvironment.UPDATE_PATH;
                    break;
                case ObjetctModelEnvironment.CREATE_PATH:
                    stringResult += modelEnvironment.CREATE_PATH;
                    break;
                case ObjetctModelEnvironment.RETRIEVE_PATH:
                    stringResult += modelEnvironment.RETRIEVE_PATH;
                    break;
                case ObjetctModelEnvironment.DELETE_PATH:
                    stringResult += modelEnvironment.DELETE_PATH;
                    break;
            }

            return stringResult;
        }

        /// <summary>
        /// Builds the URL the same way as getURLServices over the UID model's path fields. The only
        /// exception is LOGIN_PATH, which replaces the whole URL instead of appending.
        /// </summary>
        internal static string getURLServicesUID(ModelEnvironmentUID modelEnvironment, ObjetctModelEnvironmentUID url)
        {
            var stringResult = BackendUrl ?? (modelEnvironment.PRD ? "https://api-prod.example" : "https://api-qual.example");

            switch (url)
            {
                case ObjetctModelEnvironmentUID.BASE_PATH:
                    stringResult += modelEnvironment.BASE_PATH;
                    break;
                case ObjetctModelEnvironmentUID.CREATE_PATH:
                    stringResult += modelEnvironment.CREATE_PATH;
                    break;
                case ObjetctModelEnvironmentUID.RETRIEVE_PATH:
                    stringResult += modelEnvironment.RETRIEVE_PATH;
                    break;
                case ObjetctModelEnvironmentUID.RETRIEVE_ENELID_PATH:
                    stringResult += modelEnvironment.RETRIEVE_ENELID_PATH;
                    break;
                case ObjetctModelEnvironmentUID.UPDATE_PATH:
                    stringResult += modelEnvironment.UPDATE_PATH;
                    break;
                case ObjetctModelEnvironmentUID.UPDATE_PASSWORD_PATH:
                    stringResult += modelEnvironment.UPDATE_PASSWORD_PATH;
                    break;
                case ObjetctModelEnvironmentUID.UPDATE_USERNAME_PATH:
                    stringResult += modelEnvironment.UPDATE_USERNAME_PATH;
                    break;
                case ObjetctModelEnvironmentUID.DELETE_PATH:
                    stringResult += modelEnvironment.DELETE_PATH;
                    break;
                case ObjetctModelEnvironmentUID.REQUEST_PATH:
                    stringResult += modelEnvironment.REQUEST_PATH;
                    break;
                case ObjetctModelEnvironmentUID.VERIFY_PATH:
                    stringResult += modelEnvironment.VERIFY_PATH;
                    break;
                case ObjetctModelEnvironmentUID.AUTOLOGIN_PATH:
                    stringResult += modelEnvironment.AUTOLOGIN_PATH;
                    break;
                case ObjetctModelEnvironmentUID.NOTIFY_PATH:
                    stringResult += modelEnvironment.NOTIFY_PATH;
                    break;
                case ObjetctModelEnvironmentUID.ASSOCIATE_PATH:
                    stringResult += modelEnvironment.ASSOCIATE_PATH;
                    break;
                case ObjetctModelEnvironmentUID.CHECK_ACCOUNT_PATH:
                    stringResult += modelEnvironment.CHECK_ACCOUNT_PATH;
                    break;
                case ObjetctModelEnvironmentUID.LOGIN_PATH:
                    // For login, a set BackendUrl gets "/oauth2/token" appended; otherwise the
                    // accounts token endpoint for production or the non-production one is chosen
                    // by PRD.
                    stringResult = BackendUrl != null ? BackendUrl + "/oauth2/token" : modelEnvironment.PRD ? "https://accounts.example/oauth2/token" : "https://accounts-coll.example:9443/oauth2/token";
                    break;
            }

            return stringResult;
        }

        /// <summary>
        /// Builds the URL the same way as getURLServices over the self-reading model's paths; an
        /// enum value without a case returns the bare host.
        /// </summary>
        internal static string getURLServicesSelfReading(ModelEnvironmentSelfReading modelEnvironment, ObjetctModelEnvironmentSelfReading url)
        {
            var stringResult = BackendUrl ?? (modelEnvironment.PRD ? "https://api-prod.example" : "https://api-qual.example");

            switch (url)
            {
                case ObjetctModelEnvironmentSelfReading.BASE_PATH_PRD:
                    stringResult += modelEnvironment.BASE_PATH_PRD;
                    break;
                case ObjetctModelEnvironmentSelfReading.BASE_PATH_UAT:
                    stringResult += modelEnvironment.BASE_PATH_UAT;
                    break;
                case ObjetctModelEnvironmentSelfReading.GET1_PATH:
                    stringResult += modelEnvironment.GET1_PATH;
                    break;
                case ObjetctModelEnvironmentSelfReading.GET2_PATH:
                    stringResult += modelEnvironment.GET2_PATH;
                    break;
                case ObjetctModelEnvironmentSelfReading.PUT1_PATH:
                    stringResult += modelEnvironment.PUT1_PATH;
                    break;
                case ObjetctModelEnvironmentSelfReading.PUT2_PATH:
                    stringResult += modelEnvironment.PUT2_PATH;
                    break;
                case ObjetctModelEnvironmentSelfReading.POST_PATH:
                    stringResult += modelEnvironment.POST_PATH;
                    break;
            }

            return stringResult;
        }

        /// <summary>
        /// Each of these helpers returns a new list, so a caller may change what it gets without
        /// affecting later token requests.
        /// </summary>
        private static List<KeyValuePair<string, string>> keyValuesPRD()
        {
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();
            keyValues.Add(new KeyValuePair<string, string>("client_id", "<API_CLIENT_ID_PRD>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<API_CLIENT_SECRET_PRD>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));

            return keyValues;
        }

        private static List<KeyValuePair<string, string>> keyValuesUAT()
        {
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();
            keyValues.Add(new KeyValuePair<string, string>("client_id", "<API_CLIENT_ID_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<API_CLIENT_SECRET_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));

            return keyValues;
        }

        /// <summary>
        /// Holds the same three pairs as keyValuesPRD, while its UAT counterpart below differs from
        /// keyValuesUAT in its client pair.
        /// </summary>
        private static List<KeyValuePair<string, string>> keyValuesPRDUID()
        {
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            keyValues.Add(new KeyValuePair<string, string>("client_id", "<API_CLIENT_ID_PRD>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<API_CLIENT_SECRET_PRD>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));

            return keyValues;
        }

        private static List<KeyValuePair<string, string>> keyValuesUATUID()
        {
            List<KeyValuePair<string, string>>? keyValues = new List<KeyValuePair<string, string>>();

            keyValues.Add(new KeyValuePair<string, string>("client_id", "<UID_CLIENT_ID_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("client_secret", "<UID_CLIENT_SECRET_UAT>"));
            keyValues.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));

            return keyValues;
        }

        //
        //Métodos para obtener ClientID y SecretID del usuario logueado
        //
        internal static string GetClientId(string country, ModelEnvironmentUID modelEnvironment)
        {
            // An unknown or differently cased country code matches no case and returns an empty
            // string, in production and test alike.
            var clientId = "";

            if (modelEnvironment.PRD)
            {
                switch (country)
                {
                    case "CL":
                        clientId = "<CLIENT_ID_CL_PRD>";
                        break;
                    case "PE":
                        clientId = "<CLIENT_ID_PE_PRD>";
                        break;
                    case "CO":
                        clientId = "<CLIENT_ID_CO_PRD>";
                        break;
                    case "BR":
                        clientId = "<CLIENT_ID_BR_PRD>";
                        break;
                    case "CEA":
                        clientId = "<CLIENT_ID_CEA_PRD>";
                        break;
                    case "RIO":
                        clientId = "<CLIENT_ID_RIO_PRD>";
                        break;
                }
            }
            else
            {
                switch (country)
                {
                    case "CL":
                        clientId = "<CLIENT_ID_CL_UAT>";
                        break;
                    case "PE":
                        clientId = "<CLIENT_ID_PE_UAT>";
                        break;
                    case "CO":
                        clientId = "<CLIENT_ID_CO_UAT>";
                        break;
                    case "BR":
                        clientId = "<CLIENT_ID_BR_UAT>";
                        break;
                    case "CEA":
                        clientId = "<CLIENT_ID_CEA_UAT>";
                        break;
                    case "RIO":
                        clientId = "<CLIENT_ID_RIO_UAT>";
                        break;
                }
            }

            return clientId;
        }

        internal static string GetSecretId(string country, ModelEnvironmentUID modelEnvironment)
        {
            // Follows the same country and environment table as GetClientId, so matching calls
            // with the same arguments return a client ID and secret from the same row.
            var secretId = "";

            if (modelEnvironment.PRD)
            {
                switch (country)
                {
                    case "CL":
                        secretId = "<CLIENT_SECRET_CL_PRD>";
                        break;
                    case "PE":
                        secretId = "<CLIENT_SECRET_PE_PRD>";
                        break;
                    case "CO":
                        secretId = "<CLIENT_SECRET_CO_PRD>";
                        break;
                    case "BR":
                        secretId = "<CLIENT_SECRET_BR_PRD>";
                        break;
                    case "CEA":
                        secretId = "<CLIENT_SECRET_CEA_PRD>";
                        break;
                    case "RIO":
                        secretId = "<CLIENT_SECRET_RIO_PRD>";
                        break;
                }
            }
            else
            {
                switch (country)
                {
                    case "CL":
                        secretId = "<CLIENT_SECRET_CL_UAT>";
                        break;
                    case "PE":
                        secretId = "<CLIENT_SECRET_PE_UAT>";
                        break;
                    case "CO":
                        secretId = "<CLIENT_SECRET_CO_UAT>";
                        break;
                    case "BR":
                        secretId = "<CLIENT_SECRET_BR_UAT>";
                        break;
                    case "CEA":
                        secretId = "<CLIENT_SECRET_CEA_UAT>";
                        break;
                    case "RIO":
                        secretId = "<CLIENT_SECRET_RIO_UAT>";
                        break;
                }
            }

            return secretId;
        }

        //
        //Método que obtiene la IP del equipo
        //
        internal static string GetIPAddress()
        {
            var ipAddress = "no-ip"; //default
            // recorre todos los interfaces de red (wifi, cable, enterprise, loopback...) para tomar la que sea wifi o ethernet

            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                var itemType = item.NetworkInterfaceType;
                if (itemType == NetworkInterfaceType.Wireless80211 || itemType == NetworkInterfaceType.Ethernet)
                {
                    //recorre las ips de la interfaz de red
                    foreach (UnicastIPAddressInformation ipInfo in item.GetIPProperties().UnicastAddresses)
                    {
                        if (ipInfo.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            // cuando sea ipv4 (InterNetwork) guarda el string
                            ipAddress = ipInfo.Address.ToString();
                            // This break leaves only the inner loop, so a later matching interface
                            // can still overwrite the value.
                            break;
                        }
                    }
                }
            }

            // IPv6-only interfaces, loopback and other interface types leave the default in place.
            return ipAddress;
        }

        //
        //Método preparar cliente
        //
        internal static void PrepareClient(string bearedToken)
        {
            // The crashInServices switch stops each Prepare* method before any header changes, so
            // the shared client keeps whatever headers it had.
            if (crashInServices)
                throw new ServiciosDeshabilitadosException("Servicios deshabilitados");

            // Clearing first makes sure no header from an earlier Prepare* call, such as TID, SID,
            // secret_key or a custom one, carries over. Because these headers sit on the shared
            // static client, a Prepare* call and its send must not be interleaved with another
            // caller's Prepare* call on the same closed type.
            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Remove("Authorization");
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The token is sent exactly as given after "Bearer "; a null token leaves only the
            // scheme word.
            httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearedToken);
        }

        //
        //Método preparar cliente solo para el servicio consultaDiccionario de Direccion en PE
        //
        internal static void PrepareClientAddressPe(string bearedToken)
        {
            if (crashInServices)
                throw new ServiciosDeshabilitadosException("Servicios deshabilitados");

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Remove("Authorization");
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearedToken);

            // These two extra headers go on top of the common ones and stay on the shared client
            // until the next Prepare* call clears them.
            httpClient.DefaultRequestHeaders.Add("secret_key", "<ADDRESS_PE_SECRET_KEY>");
            httpClient.DefaultRequestHeaders.Add("api_key", "<ADDRESS_PE_API_KEY>");
        }

        //
        //Método preparar cliente solo para el unlogged
        //
        internal static void PrepareClientUniqueId(string bearedToken, ModelEnvironmentUID modelEnvironmentUID)
        {
            if (crashInServices)
                throw new ServiciosDeshabilitadosException("Servicios deshabilitados");

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Remove("Authorization");
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearedToken);
            // TID and SID each get a fresh, independent GUID for every preparation, so no two
            // prepared requests share them.
            Guid newGuid = Guid.NewGuid();
            httpClient.DefaultRequestHeaders.Add("TID", newGuid.ToString());
            newGuid = Guid.NewGuid();
            httpClient.DefaultRequestHeaders.Add("SID", newGuid.ToString());
            // DefaultRequestHeaders.Add validates its value, so SOURCE_CHANNEL must be a legal
            // header value from the environment model.
            httpClient.DefaultRequestHeaders.Add("SOURCE_CHANNEL", modelEnvironmentUID.SOURCE_CHANNEL);
            httpClient.DefaultRequestHeaders.Add("TOUCHPOINT", "app");
            string ipAddress = GetIPAddress();
            if (string.IsNullOrEmpty(ipAddress))
                ipAddress = "no-ip";
            httpClient.DefaultRequestHeaders.Add("CLIENT_IP", ipAddress);
        }

        //
        //Método preparar cliente solo para el unlogged con headers extra
        //
        internal static void PrepareClientExtraHeader(string bearedToken, string name, string value, ModelEnvironmentUID modelEnvironmentUID)
        {
            if (crashInServices)
                throw new ServiciosDeshabilitadosException("Servicios deshabilitados");

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Remove("Authorization");
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearedToken);
            Guid newGuid = Guid.NewGuid();
            httpClient.DefaultRequestHeaders.Add("TID", newGuid.ToString());
            newGuid = Guid.NewGuid();
            httpClient.DefaultRequestHeaders.Add("SID", newGuid.ToString());
            httpClient.DefaultRequestHeaders.Add("SOURCE_CHANNEL", modelEnvironmentUID.SOURCE_CHANNEL);
            httpClient.DefaultRequestHeaders.Add("TOUCHPOINT", "app");
            string ipAddress = GetIPAddress();
            if (string.IsNullOrEmpty(ipAddress))
                ipAddress = "no-ip";
            httpClient.DefaultRequestHeaders.Add("CLIENT_IP", ipAddress);
            // HttpRequestHeaders.Add throws FormatException for an invalid name and
            // InvalidOperationException for a content header such as Content-Type. A name already
            // added above is appended as a second value rather than replacing the first.
            httpClient.DefaultRequestHeaders.Add(name, value);
        }

        //
        //Método preparar cliente Login
        //
        internal static void PrepareClientLogin(string basicToken)
        {
            if (crashInServices)
                throw new ServiciosDeshabilitadosException("Servicios deshabilitados");

            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Remove("Authorization");
            httpClient.DefaultRequestHeaders.Accept.Clear();
            // Unlike the other preparers, this sets no Accept header, and basicToken is placed
            // after "Basic " unchanged, with no encoding done here.
            httpClient.DefaultRequestHeaders.Add("Authorization", "Basic " + basicToken);
        }

        //
        //Método preparar cliente de Autogestión de fallas PRE
        //
        internal static void PrepareEmergencies(string basicToken, HttpClient client)
        {
            // This works on the caller's client rather than the shared one, and it throws a plain
            // Exception, so a catch for ServiciosDeshabilitadosException alone will not stop it.
            if (crashInServices)
                throw new Exception("Servicios deshabilitados");

            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Remove("Authorization");
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("USU-GI-DEV-GEN", "<EMERGENCIES_USER_PASSWORD>");
            client.DefaultRequestHeaders.Add("Authorization", "Basic " + basicToken);
        }

        //
        //Propietatio del client normal
        //
        internal static HttpClient HttpClient
        {
            get
            {
                // Returns the current shared client, so a reference taken before SetSSLValues
                // keeps pointing at the replaced one.
                return httpClient;
            }
        }

        //
        //Propietatio del client sin SSL Pinning
        //
        internal static HttpClient HttpClientWithoutSSLPinning
        {
            get
            {
                // Each read builds a new HttpClient with the default handler, separate from the
                // configured shared client; the caller owns it and its headers.
                HttpClient client = new HttpClient();
                return client;
            }
        }

        internal static ServiceResponse PrepareResponseTokenError(ServiceResponse serviceResponse, ServiceResponse requestToken)
        {
            serviceResponse.StatusCode = requestToken.StatusCode;
            // Unless T overrides ToString, Instance.ToString() yields the type's full name, which
            // names the failing service in the message.
            serviceResponse.ResponseBody = "Error en la obtención de token de seguridad del servicio " + Instance.ToString();
            serviceResponse.Success = false;

            return serviceResponse;
        }

        internal static ServiceResponse PrepareErrorResponseALP(ServiceResponse serviceResponse, JObject responseObj)
        {
            // Reads code and description from the JSON object in the reply; if "JSON" or one of
            // its fields is missing, the indexer gives null and ToString throws
            // NullReferenceException to the caller.
            serviceResponse.Message = responseObj["JSON"]["Codigo"].ToString();
            serviceResponse.ResponseBody = responseObj["JSON"]["Descripcion"].ToString();
            // -100 marks a failure reported in the backend's reply body, apart from HTTP status
            // codes and the -999 used for exceptions in the token methods.
            serviceResponse.StatusCode = -100;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        internal static ServiceResponse PrepareErrorResponseConsumption(ServiceResponse serviceResponse, JObject responseObj)
        {
            // Reads from the "Body" object; as above, a missing node throws NullReferenceException
            // instead of producing a response.
            serviceResponse.Message = responseObj["Body"]["CodigoResultado"].ToString();
            serviceResponse.ResponseBody = responseObj["Body"]["DescripcionResultado"].ToString();
            serviceResponse.StatusCode = -100;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        internal static ServiceResponse PrepareErrorResponse(
            ServiceResponse serviceResponse,
            JObject responseObj
        ) {
            serviceResponse.Message = responseObj["Body"]["CodigoResultado"].ToString();
            serviceResponse.ResponseBody = responseObj["Body"]["DescripcionResultado"].ToString();
            serviceResponse.StatusCode = -100;
            serviceResponse.Success = false;

            return serviceResponse;

        }

        /// <summary>
        /// Identical to PrepareErrorResponse except for the fixed code 31, which callers can test
        /// to tell this case apart.
        /// </summary>
        internal static ServiceResponse PrepareErrorExistingSupplyResponse(ServiceResponse serviceResponse, JObject responseObj)
        {
            serviceResponse.Message = responseObj["Body"]["CodigoResultado"].ToString();
            serviceResponse.ResponseBody = responseObj["Body"]["DescripcionResultado"].ToString();
            serviceResponse.StatusCode = 31;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        internal static ServiceResponse PrepareErrorTicketResponse(ServiceResponse serviceResponse, JObject responseObj)
        {
            serviceResponse.Message = responseObj["Body"]["CodigoResultado"].ToString();
            serviceResponse.ResponseBody = responseObj["Body"]["DescripcionResultado"].ToString();
            // Same fields as PrepareErrorResponse, with fixed code 22 marking this case.
            serviceResponse.StatusCode = 22;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        internal static ServiceResponse PrepareErrorNumberSupplyResponse(ServiceResponse serviceResponse, JObject responseObj)
        {
            serviceResponse.Message = responseObj["Body"]["CodigoResultado"].ToString();
            serviceResponse.ResponseBody = responseObj["Body"]["DescripcionResultado"].ToString();
            // Same fields as PrepareErrorResponse, with fixed code 4 marking this case.
            serviceResponse.StatusCode = 4;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        internal static ServiceResponse PrepareNotRegisteredResponse(ServiceResponse serviceResponse, JObject responseObj)
        {
            serviceResponse.Message = responseObj["Body"]["CodigoResultado"].ToString();
            serviceResponse.ResponseBody = responseObj["Body"]["DescripcionResultado"].ToString();
            // Same fields as PrepareErrorResponse, with fixed code 15 marking this case.
            serviceResponse.StatusCode = 15;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        /// <summary>
        /// Code that still calls this overload compiles with an obsolete warning, and the message
        /// points callers to the ref overload below.
        /// </summary>
        [Obsolete("Metodo obsoleto, usar metodo pasando referencia")]
        internal static ServiceResponse PrepareHttpError(ServiceResponse serviceResponse, HttpResponseMessage requestClientRetrieve)
        {
            // StatusCode.ToString() gives the enum name, such as "NotFound" for 404, or the number
            // for a code with no name.
            serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
            serviceResponse.ResponseBody = requestClientRetrieve.Content.ToString();
            serviceResponse.StatusCode = -100;
            serviceResponse.Success = false;

            return serviceResponse;
        }

        /// <summary>
        /// Sets the same fields as the obsolete overload but returns nothing; changes reach the
        /// caller through the ref parameter.
        /// </summary>
        internal static void PrepareHttpError(ref ServiceResponse serviceResponse, HttpResponseMessage requestClientRetrieve)
        {
            serviceResponse.Message = requestClientRetrieve.StatusCode.ToString();
            serviceResponse.ResponseBody = requestClientRetrieve.Content.ToString();
            serviceResponse.StatusCode = -100;
            serviceResponse.Success = false;
        }

    }
}
