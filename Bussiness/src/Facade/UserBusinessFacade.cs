/*
 * Builds the request envelopes for account, login, migration, consent, OTP and profile operations
 * and forwards them to the shared service delegates, returning their ServiceResponse unchanged.
 * The private constructor configures pinning once on each delegate's Instance, and every later
 * call made through those Instance objects inherits that setting. Many public methods are one-line
 * pass-throughs. Most User-region methods first ask ValidateCountryParams and stop on true.
 * Otherwise they pair PrepareHeader with a private PrepareBody helper before awaiting the
 * delegate. Several helpers write JSON text with JsonConvert.ToString and parse it back into the
 * typed body, so the key spellings in that text decide which properties are filled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Common.functions;
using Common.functions.Security;
using Log;
using Data.models.Request;
using Data.models.Request.User.Create;
using Data.models.Request.User.Retrieve;
using Data.models.Request.User.Update;
using Data.models.Session;
using static Data.models.Security.SSLPinningKeys;
using Data.services;
using Data.services.Base;
using Data.services.Delegate;
using Data.services.Result;
using Bussiness.Base;
using Bussiness.Properties;
using Bussiness.Caching;

namespace Bussiness.Facade
{
    /// <summary>
    /// Facade over the user-related service delegates. It builds the Header/Body request pairs the
    /// backend expects and passes them on. Most public methods return a failed ServiceResponse
    /// instead of calling the service when ValidateCountryParams reports missing parameters.
    /// </summary>
    public class UserBusinessFacade : BusinessBase<UserBusinessFacade>
    {

        #region General attributes and methods

        //Constructor with SSLPinning
        private UserBusinessFacade()
        {
            // Pinning is configured once, when the singleton is built. The delegates' Instance
            // objects are shared, so whatever is set here applies to every later call made through
            // them.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // All delegates on iOS receive the same key list, read a single time.
                List<DomainList> listSSL = SecurityHelper.ReadAllKeys();
                // The same list instance is handed to each delegate in turn, so all of them hold
                // the keys read by this single ReadAllKeys call.
                LoginServiceDelegate.Instance.SetSSLValues(listSSL);
                GetClientInfoDelegate.Instance.SetSSLValues(listSSL);
                ChangeStatusServiceDelegate.Instance.SetSSLValues(listSSL);
                MigrationAccountServiceDelegate.Instance.SetSSLValues(listSSL);
                MigrationAccountEvvanixIdServiceDelegate.Instance.SetSSLValues(listSSL);
                MigrationLegacyServiceDelegate.Instance.SetSSLValues(listSSL);
                ProfileServiceDelegate.Instance.SetSSLValues(listSSL);
                ProvisioningChangeServiceDelegate.Instance.SetSSLValues(listSSL);
                ProvisioningResetServiceDelegate.Instance.SetSSLValues(listSSL);
                RegisterAccountServiceDelegate.Instance.SetSSLValues(listSSL);
                RegisterConsentServiceDelegate.Instance.SetSSLValues(listSSL);
                RegisterOTPServiceDelegate.Instance.SetSSLValues(listSSL);
                // UserServiceDelegate is the delegate behind all the User-region methods further
                // down, so the pinning choice made here governs every header-and-body request this
                // facade builds itself.
                UserServiceDelegate.Instance.SetSSLValues(listSSL);
            }
            else
            {
                // On other platforms each delegate is explicitly given null, so no pinning keys
                // are set through this path.
                LoginServiceDelegate.Instance.SetSSLValues(null);
                ChangeStatusServiceDelegate.Instance.SetSSLValues(null);
                MigrationAccountServiceDelegate.Instance.SetSSLValues(null);
                MigrationAccountEvvanixIdServiceDelegate.Instance.SetSSLValues(null);
                MigrationLegacyServiceDelegate.Instance.SetSSLValues(null);
                ProfileServiceDelegate.Instance.SetSSLValues(null);
                ProvisioningChangeServiceDelegate.Instance.SetSSLValues(null);
                ProvisioningResetServiceDelegate.Instance.SetSSLValues(null);
                RegisterAccountServiceDelegate.Instance.SetSSLValues(null);
                RegisterConsentServiceDelegate.Instance.SetSSLValues(null);
                RegisterOTPServiceDelegate.Instance.SetSSLValues(null);
                UserServiceDelegate.Instance.SetSSLValues(null);
            }
        }

        #endregion

        #region Service Login Business
        /// <summary>
        /// The request arrives already built, so no header is prepared and ValidateCountryParams is
        /// not consulted. The delegate's response is handed back without inspection.
        /// </summary>
        public async Task<ServiceResponse> ChangeStatus(Data.models.Request.User.Update.ChangeStatusRequest request)
        {
            ServiceResponse loginResponse = await ChangeStatusServiceDelegate.Instance.ChangeStatus(request);
            return loginResponse;
        }
        /// <summary>
        /// Builds the envelope locally, like the User-region methods, but skips the
        /// ValidateCountryParams check, so it always reaches the delegate. The header's
        /// Funcionalidad is "getClientInfo".
        /// </summary>
        public async Task<ServiceResponse> GetClientInfo(string documentType, string document, string email, string phoneNumber)
        {
            GetClientInfo getClientInfoRequest = new GetClientInfo();
            getClientInfoRequest.Header = PrepareHeader("getClientInfo");
            // The four lookup values are copied as given. Null or empty strings are not filtered
            // here, so an empty search field is sent as whatever the caller passed.
            getClientInfoRequest.Body = PrepareBodyGetClientInfo(documentType, document, email, phoneNumber);

            // The awaited response goes back to the caller untouched. Success and Message are
            // whatever GetClientInfoDelegate set.
            ServiceResponse getClientInfoResponse = await GetClientInfoDelegate.Instance.GetClientInfo(getClientInfoRequest);
            return getClientInfoResponse;
        }
        /// <summary>
        /// Builds the envelope header shared by every request in this file. methodName becomes
        /// Funcionalidad and identifies the operation to the backend.
        /// </summary>
        internal static Header PrepareHeader(string methodName)
        {
            // FechaHora keeps only the local calendar date and always uses midnight as the time. A
            // call at 18:42 and one at 09:05 on the same day therefore carry the identical
            // timestamp. IdPeticion comes from BusinessConstants.EvvanixID() on every call.
            return new Header()
            {
                SistemaOrigen = BusinessDataManager.originSystem,
                FechaHora = DateTime.Now.ToString("yyyy-MM-dd") + "T00:00:00",
                Funcionalidad = methodName,
                IdPeticion = BusinessConstants.EvvanixID(),
                CodSistema = "SFDC"
            };
        }

        /// <summary>
        /// Maps the four lookup fields one to one. If anything throws, the body created before the
        /// try is returned with its fields unset, not null.
        /// </summary>
        internal static Data.models.Request.User.Create.GetClientInfoBody.Body PrepareBodyGetClientInfo(string documentType, string document, string email, string phoneNumber)
        {
            // This placeholder guarantees a non-null return even if the initializer below throws.
            var bodyGetClientInfo = new Data.models.Request.User.Create.GetClientInfoBody.Body { };
            try
            {
                // The object initializer assigns the new instance to bodyGetClientInfo only after
                // every property is set. If it throws partway, the variable still refers to the
                // empty placeholder.
                bodyGetClientInfo = new Data.models.Request.User.Create.GetClientInfoBody.Body()
                {
                    TipoDocumento = documentType,
                    NumeroDocumento = document,
                    Email = email,
                    Movil = phoneNumber
                };
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the caller still receives a body and
                // sends it.
                Console.WriteLine("PrepareBodyNewAccount Exception : " + ex.Message);
            }
            // Always non-null. It is either the filled body or the empty placeholder from the top.
            return bodyGetClientInfo;
        }
        /// <summary>
        /// This is a direct pass-through. Neither loginBody nor country is checked, and there is no
        /// header, because LoginServiceDelegate receives the raw body.
        /// </summary>
        public async Task<ServiceResponse> LoginUser(LoginBody loginBody, string country)
        {
            ServiceResponse loginResponse = await LoginServiceDelegate.Instance.LoginUser(loginBody, country);
            return loginResponse;
        }

        /// <summary>
        /// The whole UserSession from the earlier login is handed over. Which of its fields the
        /// refresh uses is decided by the delegate.
        /// </summary>
        public async Task<ServiceResponse> RefreshToken(UserSession responseLogin, string country)
        {
            ServiceResponse loginResponse = await LoginServiceDelegate.Instance.RefreshToken(responseLogin, country);
            return loginResponse;
        }

        /// <summary>
        /// This mirrors LoginUser but carries a SocialLoginBody to the delegate's SocialLogin
        /// method.
        /// </summary>
        public async Task<ServiceResponse> SocialLogin(SocialLoginBody loginBody, string country)
        {
            ServiceResponse loginResponse = await LoginServiceDelegate.Instance.SocialLogin(loginBody, country);
            return loginResponse;
        }

        /// <summary>
        /// Because it is static, this can run without a facade instance, so the constructor's
        /// SetSSLValues calls are not guaranteed to have happened first. It only returns a URL
        /// string and makes no awaited call.
        /// </summary>
        public static string GetURLSocialLogin(string provider, string country)
        {
            string url = LoginServiceDelegate.Instance.GetURLSocialLogin(provider, country);
            return url;
        }

        /// <summary>
        /// This is the same static, synchronous pattern as GetURLSocialLogin, with the platform
        /// string passed through as a third argument.
        /// </summary>
        public static string GetURLFacebookForPlatform(string provider, string country, string platform)
        {
            string url = LoginServiceDelegate.Instance.GetURLFacebookForPlatform(provider, country, platform);
            return url;
        }
        #endregion

        #region Service MigrationAccount Business
        /// <summary>
        /// The migration body is forwarded as received. No header or country check is added at this
        /// layer.
        /// </summary>
        public async Task<ServiceResponse> MigrationAccount(Data.models.Request.User.Create.MigrationAccountBody request)
        {
            ServiceResponse migrationResponse = await MigrationAccountServiceDelegate.Instance.MigrationAccount(request);
            return migrationResponse;
        }
        /// <summary>
        /// country and key travel alongside the request unchanged. The request type is shared with
        /// GetUserKeyIdAccounts and SearchAccountInfo.
        /// </summary>
        public async Task<ServiceResponse> GetUserAccounts(Data.models.Request.User.Create.GetUserAccountsRequest request, string country, string key)
        {
            ServiceResponse getUserAccountsResponse = await MigrationAccountServiceDelegate.Instance.GetUserAccounts(request, country, key);
            return getUserAccountsResponse;
        }
        /// <summary>
        /// This takes the same arguments as GetUserAccounts but calls the delegate's
        /// GetUserKeyIdAccounts method instead.
        /// </summary>
        public async Task<ServiceResponse> GetUserKeyIdAccounts(Data.models.Request.User.Create.GetUserAccountsRequest request, string country, string key)
        {
            ServiceResponse getUserAccountsResponse = await MigrationAccountServiceDelegate.Instance.GetUserKeyIdAccounts(request, country, key);
            return getUserAccountsResponse;
        }
        /// <summary>
        /// This is a pass-through to MigrationAccountServiceDelegate. The request is not altered.
        /// </summary>
        public async Task<ServiceResponse> MigrationAutologin(MigrationAutologinRequest request)
        {
            ServiceResponse migrationAutologinResponse = await MigrationAccountServiceDelegate.Instance.MigrationAutologin(request);
            return migrationAutologinResponse;
        }
        /// <summary>
        /// This is a pass-through. The reverse-merge request goes to the same delegate as the other
        /// migration calls.
        /// </summary>
        public async Task<ServiceResponse> ReverseMergeAccount(ReverseMergeRequest request)
        {
            ServiceResponse reverseMergeAccountResponse = await MigrationAccountServiceDelegate.Instance.ReverseMergeAccount(request);
            return reverseMergeAccountResponse;
        }
        #endregion

        #region Service MigrationAccountEvvanixId Business
        /// <summary>
        /// The evvanixId is supplied by the caller and forwarded next to the request.
        /// </summary>
        public async Task<ServiceResponse> MergeAccountMigrationProcess(MergeMigrationRequest request, string evvanixId)
        {
            ServiceResponse mergeAccountResponse = await MigrationAccountEvvanixIdServiceDelegate.Instance.MergeAccountMigrationProcess(request, evvanixId);
            return mergeAccountResponse;
        }
        /// <summary>
        /// Both this method and SecondMergeAccountProcess reach the delegate's MergeAccount method.
        /// Here the id comes from the argument.
        /// </summary>
        public async Task<ServiceResponse> MergeAccount(MergeRequest request, string evvanixId)
        {
            ServiceResponse mergeAccountResponse = await MigrationAccountEvvanixIdServiceDelegate.Instance.MergeAccount(request, evvanixId);
            return mergeAccountResponse;
        }
        /// <summary>
        /// The parameter is spelled EvvanixId here but is forwarded exactly like the evvanixId of
        /// the neighbouring methods.
        /// </summary>
        public async Task<ServiceResponse> NotifyMigrationUser(NotifyUserMigrationRequest request, string EvvanixId)
        {
            ServiceResponse notifyMigrationResponse = await MigrationAccountEvvanixIdServiceDelegate.Instance.NotifyMigrationUser(request, EvvanixId);
            return notifyMigrationResponse;
        }
        public async Task<ServiceResponse> SecondMergeAccountProcess(MergeRequest request)
        {
            // Unlike MergeAccount, this overload takes no id argument. It always uses the id held
            // in DataManager.EvvanixId at the moment of the call.
            ServiceResponse secondMergeAccountProcessResponse = await MigrationAccountEvvanixIdServiceDelegate.Instance.MergeAccount(request, DataManager.EvvanixId);
            // Whatever DataManager.EvvanixId held when the call started was captured as the
            // argument before the await.
            return secondMergeAccountProcessResponse;
        }
        #endregion

        #region Service MigrationLegacy Business
        /// <summary>
        /// This is a single pass-through to MigrationLegacyServiceDelegate.
        /// </summary>
        public async Task<ServiceResponse> GetLegacyUser(GetLegacyUserRequest request)
        {
            ServiceResponse GetLegacyUserResponse = await MigrationLegacyServiceDelegate.Instance.GetLegacyUser(request);
            return GetLegacyUserResponse;
        }
        #endregion

        #region Service Profile Business
        /// <summary>
        /// This reuses the Create.GetUserAccountsRequest type from the migration calls but sends it
        /// through ProfileServiceDelegate.
        /// </summary>
        public async Task<ServiceResponse> SearchAccountInfo(Data.models.Request.User.Create.GetUserAccountsRequest request, string country, string key)
        {
            ServiceResponse searchAccountResponse = await ProfileServiceDelegate.Instance.SearchAccountInfo(request, country, key);
            return searchAccountResponse;
        }
        #endregion

        #region Service ProvisioningChange Business
        //Service
        public async Task<ServiceResponse> ChangePass(ChangePassRequest request, string evvanixId)
        {
            // The id travels separately from the request object. Nothing here checks that it
            // matches the user inside the request.
            ServiceResponse changePassResponse = await ProvisioningChangeServiceDelegate.Instance.ChangePass(request, evvanixId);
            return changePassResponse;
        }

        public async Task<ServiceResponse> ChangeUsername(ChangeUsernameRequest request, string evvanixId)
        {
            // This has the same shape as ChangePass, on the same delegate, for a username change.
            ServiceResponse changeUsernameResponse = await ProvisioningChangeServiceDelegate.Instance.ChangeUsername(request, evvanixId);
            return changeUsernameResponse;
        }
        #endregion

        #region Service ProvisioningReset Business
        // Service
        public async Task<ServiceResponse> ResetPassword(ResetPasswordRequest request)
        {
            // This is a pass-through with no id argument. Everything needed must already be inside
            // the request.
            ServiceResponse response = await ProvisioningResetServiceDelegate.Instance.ResetPassword(request);
            return response;
        }
        public async Task<ServiceResponse> ResetUsername(ResetUsernameRequest request)
        {
            // This is a pass-through to the same reset delegate used by ResetPassword.
            ServiceResponse response = await ProvisioningResetServiceDelegate.Instance.ResetUsername(request);
            return response;
        }

        /// <summary>
        /// This is static and synchronous and only resolves a URL string for the given country
        /// through the shared delegate.
        /// </summary>
        public static string GetUrlResetPasswordOld(string country)
        {
            var respose = ProvisioningResetServiceDelegate.Instance.GetUrlResetPasswordOld(country);
            return respose;
        }

        /// <summary>
        /// This is the counterpart of GetUrlResetPasswordOld. It is resolved by the delegate's
        /// GetUrlResetPasswordSF method.
        /// </summary>
        public static string GetUrlResetPasswordSF(string country)
        {
            var respose = ProvisioningResetServiceDelegate.Instance.GetUrlResetPasswordSF(country);
            return respose;
        }
        #endregion

        #region Service RegisterAccount Business

        /// <summary>
        /// This goes straight to CreateNewAccountUniqueId. PrepareBodyNewAccount is not used, so
        /// none of its fixed consent flags, Origen or Canal are applied on this path.
        /// </summary>
        public async Task<ServiceResponse> CreateNewAccountUID(NewAccountBodyUniqueId bodyNewAccount)
        {
            ServiceResponse response = await RegisterAccountServiceDelegate.Instance.CreateNewAccountUniqueId(bodyNewAccount);
            return response;
        }

        /// <summary>
        /// The personal id request and the evvanixId are forwarded together without modification.
        /// </summary>
        public async Task<ServiceResponse> AddPersonalId(AddPersonalIdRequest request, string evvanixId)
        {
            ServiceResponse response = await RegisterAccountServiceDelegate.Instance.AddPersonalId(request, evvanixId);
            return response;
        }
        /// <summary>
        /// This is a pass-through. The account to delete is identified by what the request and
        /// evvanixId carry.
        /// </summary>
        public async Task<ServiceResponse> DeleteAccount(DeleteAccountRequest request, string evvanixId)
        {
            ServiceResponse response = await RegisterAccountServiceDelegate.Instance.DeleteAccount(request, evvanixId);
            return response;
        }
        #endregion

        #region Service RegisterConsent Business

        /// <summary>
        /// This takes the same request type as RetrieveUserConsents but has no user id. That
        /// separates it from the per-user variant below.
        /// </summary>
        public async Task<ServiceResponse> RetrieveConsents(RetrieveConsentsRequest request)
        {
            ServiceResponse response = await RegisterConsentServiceDelegate.Instance.RetrieveConsents(request);
            return response;
        }
        /// <summary>
        /// This adds the evvanixId to the RetrieveConsentsRequest and calls the delegate's per-user
        /// method.
        /// </summary>
        public async Task<ServiceResponse> RetrieveUserConsents(RetrieveConsentsRequest request, string evvanixId)
        {
            ServiceResponse response = await RegisterConsentServiceDelegate.Instance.RetrieveUserConsents(request, evvanixId);
            return response;
        }
        /// <summary>
        /// The UpdateUserConsents object is forwarded with the user's id. Nothing is merged with
        /// previously retrieved consents here.
        /// </summary>
        public async Task<ServiceResponse> UpdateUserConsents(UpdateUserConsents request, string evvanixId)
        {
            ServiceResponse response = await RegisterConsentServiceDelegate.Instance.UpdateUserConsents(request, evvanixId);
            return response;
        }

        #endregion

        #region Service RegisterOTP Business
        // Service
        public async Task<ServiceResponse> SendMobileOTP(SendOTPBody request)
        {
            // The public name says mobile, but the call goes to the delegate's generic SendOTP
            // with the body unchanged.
            ServiceResponse response = await RegisterOTPServiceDelegate.Instance.SendOTP(request);
            return response;
        }
        public async Task<ServiceResponse> SendMobileOTPKeyId(SendOTPBody request)
        {
            // This takes the same SendOTPBody as SendMobileOTP and routes it to SendOTPKeyId.
            ServiceResponse response = await RegisterOTPServiceDelegate.Instance.SendOTPKeyId(request);
            return response;
        }
        public async Task<ServiceResponse> VerifyOTP(VerifyOTPBody request)
        {
            // This is a pass-through. The verification result comes back as the delegate's
            // ServiceResponse.
            ServiceResponse response = await RegisterOTPServiceDelegate.Instance.VerifyOTP(request);
            return response;
        }
        #endregion

        #region Service User Business

        public async Task<ServiceResponse> AddAddress(Data.models.Request.User.Create.AddAddressBody bodyAddAddress)
        {
            // ValidateCountryParams returning true means the required country parameters are
            // missing. In that case the method returns a failed response carrying
            // ERROR_MINIMAL_PARAMS and never contacts the service. The same pattern repeats in the
            // methods below.
            bool validate = ValidateCountryParams();
            // This instance is only returned on the rejection path. On success it is replaced by
            // the delegate's response.
            ServiceResponse response = new ServiceResponse();

            // true means rejection, so the logic is inverted compared with a typical "is valid"
            // check.
            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            // The header is prepared after validation, so rejected calls never generate a request
            // id.
            var request = new Data.models.Request.User.Create.AddAddressRequest();
            var header = PrepareHeader("addAddress");

            // The helper dereferences bodyAddAddress and its Direccion. A null in either throws
            // from this method, because nothing here catches it.
            var body = PrepareBodyAddAddress(bodyAddAddress);

            request.Body = body;
            // Header and Body are both set before the await. The delegate receives the fully
            // assembled AddAddressRequest.
            request.Header = header;
            // The method ends by handing over the delegate's response. Nothing is logged or
            // retried.
            response = await UserServiceDelegate.Instance.AddAddress(request);
            return response;
        }

        private static AddAddressBody PrepareBodyAddAddress(Data.models.Request.User.Create.AddAddressBody bodyAddAddress)
        {
            // Every value is escaped and quoted by JsonConvert.ToString, so input containing
            // quotes or backslashes stays inside its JSON string. bodyAddAddress and its Direccion
            // are dereferenced directly, so both must be non-null.
            var body = "{\r\n   \"IdCliente\": " + JsonConvert.ToString(bodyAddAddress.IdCliente) + ",\r\n   \"TipoDireccion\": " + JsonConvert.ToString(bodyAddAddress.TipoDireccion) + ",\r\n    \"Direccion\": {\r\n      \"Nombre\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Nombre) + ",\r\n     \"Apellido\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Apellido) + ",\r\n     \"Pais\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Pais) + ",\r\n     \"Distrito\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Distrito) + ",\r\n     \"Ciudad\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Ciudad) + ",\r\n     \"CodigoPostal\": " + JsonConvert.ToString(bodyAddAddress.Direccion.CodigoPostal) + ",\r\n    \"Direccion\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Direccion) + ",\r\n    \"Numero\": " + JsonConvert.ToString(bodyAddAddress.Direccion.Numero) + "\r\n   }\r\n}";
            // The text is turned back into the typed body. What ends up in each property depends
            // on how AddAddressBody maps these keys.
            AddAddressBody requestBody = JsonConvert.DeserializeObject<AddAddressBody>(body);

            // The result is a new instance parsed from the text. Any property of the caller's
            // object not written into the JSON above comes back at its default.
            return requestBody;
        }

        public async Task<ServiceResponse> CreateNewAccount(Data.models.Request.User.Create.NewAccountBody bodyNewAccount)
        {
            // This is the same country-parameter gate as AddAddress. A true result ends the call
            // before any header or body exists.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Create.NewAccountRequest();
            // "createNewAccount" is the Funcionalidad. FechaHora and IdPeticion are produced fresh
            // on this call.
            var header = PrepareHeader("createNewAccount");

            // If bodyNewAccount is null, the helper catches the resulting exception and returns an
            // empty NewAccountBody, and that empty body is still sent.
            var body = PrepareBodyNewAccount(bodyNewAccount);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.CreateNewAccount(request);
            return response;
        }

        /// <summary>
        /// Copies the caller's registration data and fixes the fields the app never lets the user
        /// choose. These are the consent and notification flags, Origen "APP" and Canal "CAN002".
        /// </summary>
        private static NewAccountBody PrepareBodyNewAccount(Data.models.Request.User.Create.NewAccountBody bodyNewAccount)
        {
            // This is the fallback returned when the initializer below throws. All of its fields
            // are at their defaults.
            var body = new NewAccountBody();

            // The company block is always sent, with every field set to an empty string, since
            // this path registers only personal data.
            InfoEmpresa infoEmpresa = new InfoEmpresa()
            {
                DigitoIdEmpresa = string.Empty,
                DireccionEmpresa = string.Empty,
                IdEmpresa = string.Empty,
                MunicipioEmpresa = string.Empty,
                NombreEmpresa = string.Empty,
                OficinaEmpresa = string.Empty,
                TelefonoPrincipalEmpresa = string.Empty,
                TelefonoSecundarioEmpresa = string.Empty,
                URLEmpresa = string.Empty
            };
            // Any exception inside the initializer, including one from reading a property of a
            // null bodyNewAccount, leaves body pointing at the fallback.
            try
            {
                // Username is copied from NumeroDocumento, not from a separate username field, so
                // a document "12345678" registers the username "12345678". Only SegundoNombre,
                // ApellidoMaterno and TelefonoSecundario are null-coalesced to empty. Other null
                // inputs stay null.
                body = new NewAccountBody()
                {
                    TipoCliente = bodyNewAccount.TipoCliente,
                    Email = bodyNewAccount.Email,
                    Password = bodyNewAccount.Password,
                    Username = bodyNewAccount.NumeroDocumento,
                    NumeroDocumento = bodyNewAccount.NumeroDocumento,
                    TipoDocumento = bodyNewAccount.TipoDocumento,
                    Nombre = bodyNewAccount.Nombre,
                    SegundoNombre = bodyNewAccount.SegundoNombre ?? string.Empty,
                    ApellidoPaterno = bodyNewAccount.ApellidoPaterno,
                    ApellidoMaterno = bodyNewAccount.ApellidoMaterno ?? string.Empty,
                    TelefonoPrincipal = bodyNewAccount.TelefonoPrincipal,
                    TelefonoSecundario = bodyNewAccount.TelefonoSecundario ?? string.Empty,
                    Consentimiento = false,
                    ConsentimientoMarketing = false,
                    ConsentimientoTerceros = false,
                    ConsentimientoPerfil = true,
                    FlagNotificacionesEmail = false,
                    FlagFacturaElectronica = false,
                    FlagEmailOlvidado = false,
                    Idioma = BusinessDataManager.language,
                    Origen = "APP",
                    Canal = "CAN002",
                    evvanixID = bodyNewAccount.evvanixID,
                    InfoEmpresa = infoEmpresa
                };
            }
            catch (Exception ex)
            {
                // If construction throws, the empty NewAccountBody created at the top is returned
                // and still sent.
                Console.WriteLine("PrepareBodyNewAccount Exception : " + ex.Message);
            }
            // This is never null. It is either the fully mapped body or the default one from the
            // top.
            return body;
        }

        public async Task<ServiceResponse> CreateNewSocialAccount(string socialId, string socialType, string email, string nombre, string clientNumber, string cpf, string apellidoPaterno)
        {
            // The supply number is normalised before the parameter check, so the body is always
            // built from the cast value.
            clientNumber = ValidationUtility.SupplyCOLCast(clientNumber);
            // The gate runs after the cast, so a rejected call still pays the cost of
            // SupplyCOLCast but sends nothing.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Create.NewSocialAccountRequest();
            var header = PrepareHeader("createNewSocialAccount");

            // All seven values go into a hand-written JSON string inside the helper. The order of
            // the arguments here must match its parameter order, since every parameter is a string
            // and a swap would not fail to compile.
            var body = PrepareBodyNewSocialAccount(socialId, socialType, email, nombre, clientNumber, cpf, apellidoPaterno);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.CreateNewSocialAccount(request);
            return response;
        }

        private static NewSocialAccountBody PrepareBodyNewSocialAccount(string socialId, string socialType, string email, string nombre, string clientNumber, string cpf, string apellidoPaterno)
        {
            // JsonConvert.ToString quotes and escapes each argument, and turns a null argument
            // into the JSON literal null. TipoCliente "Persona" and Origen "ONEHUB" are fixed. The
            // key spellings here decide which properties of NewSocialAccountBody get filled.
            var body = "{\"TipoCliente\": \"Persona\",\r\n    \"SocialId\": " + JsonConvert.ToString(socialId) + ",\r\n    \"socialType\": " + JsonConvert.ToString(socialType) + ",\r\n   \"Email\": " + JsonConvert.ToString(email) + ",\r\n   \"Nombre\": " + JsonConvert.ToString(nombre) + ",\r\n  \"ClientNumbre\": " + JsonConvert.ToString(clientNumber) + ",\r\n   \"CPF\": " + JsonConvert.ToString(cpf) + ",\r\n   \"ApellidoPaterno\": " + JsonConvert.ToString(apellidoPaterno) + ",\r\n      \"Origen\": \"ONEHUB\"}";
            // This is parsed with no try. Malformed text would throw out through
            // CreateNewSocialAccount's task instead of yielding a fallback body.
            NewSocialAccountBody requestBody = JsonConvert.DeserializeObject<NewSocialAccountBody>(body);

            // The parsed object is returned as-is. Keys it does not recognise are not reported
            // back to the caller.
            return requestBody;
        }

        public async Task<ServiceResponse> CheckCredential(string userName, string password)
        {
            // This is the same gate as the other User-region methods.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Retrieve.CheckCredentialRequest();
            var header = PrepareHeader("checkCredential");

            // The credentials go only into the body. The header carries no user data.
            var body = PrepareBodyCheckCredential(userName, password);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.CheckCredential(request);
            return response;
        }

        private static CheckCredentialBody PrepareBodyCheckCredential(string userName, string password)
        {
            // Username and password are escaped by JsonConvert.ToString. The language is spliced
            // in between literal quotes without escaping, so BusinessDataManager.language must not
            // contain a quote or backslash.
            var body = "{\"TipoCliente\": \"Persona\",\r\n    \"Username\": " + JsonConvert.ToString(userName) + ",\r\n    \"Password\": " + JsonConvert.ToString(password) + ",\r\n    \"Idioma\": \"" + BusinessDataManager.language + "\",\r\n    \"Origen\": \"ONEHUB\"}";
            // This has no fallback. A parse error propagates to the caller of CheckCredential.
            CheckCredentialBody requestBody = JsonConvert.DeserializeObject<CheckCredentialBody>(body);

            // TipoCliente "Persona" and Origen "ONEHUB" are always present in what is returned,
            // because they are literals in the text.
            return requestBody;
        }

        public async Task<ServiceResponse> GetProfile(string userName, string password)
        {
            // This uses the same parameter gate. A rejected call never reaches PrepareGetProfile,
            // so no evvanixID is generated for it.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Retrieve.GetProfileRequest();
            // The header's IdPeticion and the body's evvanixID are two separate calls to
            // EvvanixID(), so they are produced independently.
            var header = PrepareHeader("getProfile");

            // The profile is requested with the user's credentials, which are placed in the body.
            var body = PrepareGetProfile(userName, password);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.GetProfile(request);
            return response;
        }

        /// <summary>
        /// Built as an object rather than from text, so no escaping is involved. The evvanixID is
        /// a fresh value from BusinessConstants.EvvanixID(), not one supplied by the caller.
        /// </summary>
        private static GetProfileBodyAUX PrepareGetProfile(string userName, string password)
        {
            var body = new GetProfileBodyAUX()
            {
                TipoCliente = "Persona",
                Username = userName,
                Password = password,
                Idioma = BusinessDataManager.language,
                Origen = "ONEHUB",
                evvanixID = BusinessConstants.EvvanixID()
            };

            // This is returned directly. There is no try, but object initialization from plain
            // strings has nothing here that parses.
            return body;
        }

        public async Task<ServiceResponse> GetUserContractInfo(string userName)
        {
            // This uses the same gate as the other User-region methods.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Retrieve.UserContractInfoRequest();
            var header = PrepareHeader("getUserContractInfo");

            // Only the username is used. The delegate method is ContractInfo, not a method named
            // after the operation.
            var body = PrepareGetUserContractInfo(userName);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.ContractInfo(request);
            return response;
        }

        private static UserContractInfoBody PrepareGetUserContractInfo(string userName)
        {
            // Only the username is sent. Its value is escaped, and null becomes the JSON literal
            // null.
            var body = "{\"Username\": " + JsonConvert.ToString(userName) + ",\r\n   }";
            // The parsed UserContractInfoBody is returned without a try, so a parse failure
            // surfaces from GetUserContractInfo.
            UserContractInfoBody requestBody = JsonConvert.DeserializeObject<UserContractInfoBody>(body);
            return requestBody;
        }

        public async Task<ServiceResponse> ActivateAccount(string otp, bool comunicacionPorSms, bool comunicacionPorEmail)
        {
            // This gate runs before the OTP is looked at. A rejected call does not consume the
            // code on the server.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.ActivateAccountRequest();
            var header = PrepareHeader("activateAccount");

            // The two communication flags travel with the OTP. The helper writes them as unquoted
            // JSON booleans.
            var body = PrepareBodyActivateAccount(otp, comunicacionPorSms, comunicacionPorEmail);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.ActivateAccount(request);
            return response;
        }

        private static ActivateAccountBody PrepareBodyActivateAccount(string otp, bool comunicacionPorSms, bool comunicacionPorEmail)
        {
            // The flags are lowercased so they are written as JSON booleans. For example,
            // true.ToString() gives "True", which is written as true.
            var body = "{\n   \"OTP\":" + JsonConvert.ToString(otp) + ",\r\n   \"Idioma\": \"" + BusinessDataManager.language + "\",\r\n   \"Origen\":\"ONEHUB\",\r\n   \"ComunicacionPorSms\": " + comunicacionPorSms.ToString().ToLower() + ",\r\n   \"ComunicacionPorEmail\": " + comunicacionPorEmail.ToString().ToLower() + "\r\n}";
            // The OTP is escaped but Idioma is spliced between literal quotes, as in
            // CheckCredential. There is no try, so a parse failure faults ActivateAccount's task.
            var requestBody = JsonConvert.DeserializeObject<ActivateAccountBody>(body);

            return requestBody;
        }

        public async Task<ServiceResponse> RecoverPassword(string userName, bool comunicacionPorSms, bool comunicacionPorEmail)
        {
            // This uses the same gate as the other User-region methods.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.RecoverPasswordRequest();
            var header = PrepareHeader("recoverPassword");

            // This can return null, and the null is assigned to Body unchanged. The delegate then
            // receives a request with a null Body.
            var body = PrepareBodyRecoverPassword(userName, comunicacionPorSms, comunicacionPorEmail);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.RecoverPassword(request);
            return response;
        }

        /// <summary>
        /// Returns null if building or parsing fails. The exception is swallowed, and the caller
        /// then sends a request whose Body is null.
        /// </summary>
        private static RecoverPasswordBody PrepareBodyRecoverPassword(string userName, bool comunicacionPorSms, bool comunicacionPorEmail)
        {
            // null is the deliberate failure value. It stays null if the string building or the
            // parse throws.
            RecoverPasswordBody requestBody = null;
            try
            {
                // Unlike in ActivateAccount, the flags here are placed inside quotes as
                // "True"/"False" strings. Canal "CAN002" matches the channel used for new
                // accounts.
                var body = "{\"Username\":" + JsonConvert.ToString(userName) + ",\r\n   \"Idioma\": \"" + BusinessDataManager.language + "\",\r\n   \"Origen\":\"ONEHUB\",\r\n   \"ComunicacionPorSms\": \"" + comunicacionPorSms.ToString() + "\",\r\n   \"ComunicacionPorEmail\": \"" + comunicacionPorEmail.ToString() + "\",\r\n  \"Canal\":\"CAN002\" }";
                // Whether the quoted "True"/"False" strings load into the body's properties
                // depends on their types in RecoverPasswordBody. A conversion failure lands in the
                // empty catch below.
                requestBody = JsonConvert.DeserializeObject<RecoverPasswordBody>(body);
            }
            catch (Exception)
            {

            }

            // This is either the parsed body or null. The exception itself is lost.
            return requestBody;
        }

        public async Task<ServiceResponse> SetConsents(bool consentimientoMarketing, bool consentimientoTerceros, bool consentimientoPerfil, string idCliente, bool comunicacionPorSms, bool comunicacionPorEmail)
        {
            // This uses the same gate as the other User-region methods.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.SetConsentsRequest();
            var header = PrepareHeader("setConsents");

            // The argument order is marketing, third-party, profile, client id, SMS, email. Five
            // of the six are bool, so a swapped pair would compile and silently send the wrong
            // consent.
            var body = PrepareBodySetConsents(consentimientoMarketing, consentimientoTerceros, consentimientoPerfil, idCliente, comunicacionPorSms, comunicacionPorEmail);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.SetConsents(request);
            return response;
        }

        private static SetConsentsBody PrepareBodySetConsents(bool consentimientoMarketing, bool consentimientoTerceros, bool consentimientoPerfil, string idCliente, bool comunicacionPorSms, bool comunicacionPorEmail)
        {
            // All boolean flags go out as quoted "True"/"False" strings. Only IdCliente is escaped
            // through JsonConvert.ToString.
            var body = "{\"ConsentimientoMarketing\": \"" + consentimientoMarketing.ToString() + "\",\r\n   \"ConsentimientoTerceros\": \"" + consentimientoTerceros.ToString() + "\",\r\n   \"ConsentimientoPerfil\": \"" + consentimientoPerfil.ToString() + "\",\r\n   \"IdCliente\": " + JsonConvert.ToString(idCliente) + ",\r\n    \"ComunicacionPorSms\": \"" + comunicacionPorSms.ToString() + "\",\r\n   \"ComunicacionPorEmail\":\"" + comunicacionPorEmail.ToString() + "\"\r\n}";
            // This is parsed with no try. How the quoted flags are read depends on the property
            // types of SetConsentsBody.
            SetConsentsBody requestBody = JsonConvert.DeserializeObject<SetConsentsBody>(body);
            return requestBody;
        }

        /// <summary>
        /// This overload takes an Update.SetAddressBody and calls the setAddress operation. The
        /// overload above uses Create.AddAddressBody and calls addAddress.
        /// </summary>
        public async Task<ServiceResponse> AddAddress(Data.models.Request.User.Update.SetAddressBody bodySetAddress)
        {
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            // This is the same test as validate == true in the other methods, written without the
            // comparison.
            if (validate)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.SetAddressRequest();
            var header = PrepareHeader("setAddress");

            // The helper reads bodySetAddress.Direccion directly, so a null Direccion throws out
            // of this method.
            var body = PrepareBodySetAddress(bodySetAddress);

            request.Body = body;
            request.Header = header;
            // This calls the delegate's SetAddress method, not AddAddress, despite the public
            // method name.
            response = await UserServiceDelegate.Instance.SetAddress(request);
            return response;
        }

        private static SetAddressBody PrepareBodySetAddress(Data.models.Request.User.Update.SetAddressBody bodySetAddress)
        {
            // As with addAddress, every value is escaped and quoted; the three consent booleans
            // go out as JSON true/false. bodySetAddress.Direccion must be non-null.
            var body = "{\"IdCliente\": " + JsonConvert.ToString(bodySetAddress.IdCliente) + ",\r\n \"TipoDireccion\": " + JsonConvert.ToString(bodySetAddress.TipoDireccion) + ",\r\n \"Direccion\":  {\"Nombre\": " + JsonConvert.ToString(bodySetAddress.Direccion.Nombre) + ",\r\n  \"Apellido\":" + JsonConvert.ToString(bodySetAddress.Direccion.Apellido) + ",\r\n \"Pais\": " + JsonConvert.ToString(bodySetAddress.Direccion.Pais) + ",\r\n \"Distrito\": " + JsonConvert.ToString(bodySetAddress.Direccion.Distrito) + ",\r\n \"Ciudad\": " + JsonConvert.ToString(bodySetAddress.Direccion.Ciudad) + ",\r\n \"CodigoPostal\": " + JsonConvert.ToString(bodySetAddress.Direccion.CodigoPostal) + ",\r\n \"Direccion\": " + JsonConvert.ToString(bodySetAddress.Direccion.Direccion) + ",\r\n \"Numero\": " + JsonConvert.ToString(bodySetAddress.Direccion.Numero) + ",\r\n \"ConsentimientoTerceros\": " + JsonConvert.ToString(bodySetAddress.Direccion.ConsentimientoTerceros) + ",\r\n \"ConsentimientoPerfil\": " + JsonConvert.ToString(bodySetAddress.Direccion.ConsentimientoPerfil) + ",\r\n \"ConsentimientoMarketing\":" + JsonConvert.ToString(bodySetAddress.Direccion.ConsentimientoMarketing) + "\r\n }}";
            // The three consent values come from Direccion, not from the top-level body, so they
            // are nested inside "Direccion" in the text.
            var requestBody = JsonConvert.DeserializeObject<SetAddressBody>(body);

            return requestBody;
        }

        /// <summary>
        /// This overload skips ValidateCountryParams and always calls the service. It is the
        /// code-validation path: no old password is sent.
        /// </summary>
        public async Task<ServiceResponse> SetPassword(string userName, string password, string codeValidation)
        {
            // There is no ValidateCountryParams call here. This instance is immediately replaced
            // by the delegate's response.
            ServiceResponse response = new ServiceResponse();
            var request = new Data.models.Request.User.Update.SetPasswordRequest();
            var header = PrepareHeader("setPassword");

            // With three string arguments, overload resolution picks the object-building
            // PrepareBodySetPassword, not the JSON-text variant.
            var body = PrepareBodySetPassword(userName, password, codeValidation);

            request.Body = body;
            request.Header = header;
            // This is the same delegate method the four-argument SetPassword uses. Only the body
            // contents differ.
            response = await UserServiceDelegate.Instance.SetPassword(request);
            return response;
        }

        /// <summary>
        /// Built as an object. PasswordVieja and CodigoPais are empty strings, so only the
        /// username, the new password and the validation code carry values.
        /// </summary>
        private static SetPasswordBody PrepareBodySetPassword(string userName, string password, string codeValidation)
        {
            // No escaping or parsing is involved. Null arguments stay null in the body.
            var body = new SetPasswordBody
            {
                Username = userName,
                PasswordNueva = password,
                PasswordVieja = "",
                CodigoValidacion = codeValidation,
                CodigoPais = ""
            };
            // This is always a new, non-null SetPasswordBody.
            return body;
        }

        public async Task<ServiceResponse> SetPassword(string userName, string passwordVieja, string passwordNueva, string codigoValidacion)
        {
            // Unlike the three-argument overload, this path is gated on the country parameters.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.SetPasswordRequest();
            var header = PrepareHeader("setPassword");

            // The four string arguments select the JSON-text helper. passwordVieja must precede
            // passwordNueva, and a swap would still compile.
            var body = PrepareBodySetPassword(userName, passwordVieja, passwordNueva, codigoValidacion);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.SetPassword(request);
            return response;
        }

        private static SetPasswordBody PrepareBodySetPassword(string userName, string passwordVieja, string passwordNueva, string codigoValidacion)
        {
            // Passwords and the code are escaped. BusinessConstants.COUNTRIES is spliced in
            // without escaping, so it must be plain text with no quotes.
            var body = "{\r\n   \"Username\": " + JsonConvert.ToString(userName) + ",\r\n   \"PasswordVieja\": " + JsonConvert.ToString(passwordVieja) + ",\r\n   \"PasswordNueva\": " + JsonConvert.ToString(passwordNueva) + ",\r\n   \"CodigoValidacion\": " + JsonConvert.ToString(codigoValidacion) + ",\r\n   \"CodigoPais\": \"" + BusinessConstants.COUNTRIES + "\"}";
            // Unlike the object-built overload, this path fills CodigoPais from
            // BusinessConstants.COUNTRIES. There is no try, so a parse failure propagates.
            SetPasswordBody requestBody = JsonConvert.DeserializeObject<SetPasswordBody>(body);

            return requestBody;
        }

        public async Task<ServiceResponse> ChangePassword(string userName, string passwordVieja, string passwordNueva)
        {
            // This uses the same gate as the other User-region methods.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.ChangePasswordRequest();
            var header = PrepareHeader("changePassword");

            // Only three arguments are passed, so the helper's sistem and tipoCliente defaults
            // apply.
            var body = PrepareBodyChangePassword(userName, passwordVieja, passwordNueva);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.ChangePassword(request);
            return response;
        }

        /// <summary>
        /// sistem and tipoCliente have defaults, and ChangePassword relies on them, so every call
        /// sends Origen "ONEHUB" and TipoCliente "PERSONA".
        /// </summary>
        private static ChangePasswordBody PrepareBodyChangePassword(string userName, string passwordVieja, string passwordNueva, string sistem = "ONEHUB", string tipoCliente = "PERSONA")
        {
            // IdCliente is filled with the username, and CodigoPais is always the fixed "COD".
            var body = "{\r\n   \"Username\": " + JsonConvert.ToString(userName) + ",\r\n  \r\n   \"TipoCliente\": " + JsonConvert.ToString(tipoCliente) + ",\r\n  \"PasswordVieja\": " + JsonConvert.ToString(passwordVieja) + ",\r\n   \"PasswordNueva\": " + JsonConvert.ToString(passwordNueva) + ",\r\n   \"IdCliente\": " + JsonConvert.ToString(userName) + ",\r\n  \"Origen\": " + JsonConvert.ToString(sistem) + ",\r\n  \"CodigoPais\": \"COD\"}";
            // Username appears twice in the text, once as Username and once as IdCliente, so both
            // keys carry the same escaped value.
            ChangePasswordBody requestBody = JsonConvert.DeserializeObject<ChangePasswordBody>(body);

            return requestBody;
        }

        public async Task<ServiceResponse> SetProfile(SetProfileBody setProfileBody)
        {
            // This uses the same gate. setProfileBody must be non-null past this point, because
            // the helper reads its properties outside any try.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                // This is the same constant as the other methods, written with its Properties
                // namespace qualifier.
                response.Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new SetProfileRequest();
            var header = PrepareHeader("setProfile");

            // This yields a fresh body. If mapping throws, it is an empty SetProfileBody, which is
            // still sent.
            var body = PrepareBodySetProfile(setProfileBody);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.SetProfile(request);
            return response;

        }

        /// <summary>
        /// Rebuilds the profile so that null text fields become empty strings and dots are stripped
        /// from identifiers. The caller's object is not modified.
        /// </summary>
        private static SetProfileBody PrepareBodySetProfile(SetProfileBody setProfileBody)
        {
            // This is the fallback returned when the initializer throws, for example when
            // evvanixID is null.
            var profileBody = new SetProfileBody();
            // Nulls are mapped to empty before Replace, so these two lines cannot throw. For
            // example, "12.345.678" becomes "12345678".
            var documentNumber = string.IsNullOrEmpty(setProfileBody.NumeroDocumentoUsuario) ? string.Empty : setProfileBody.NumeroDocumentoUsuario;
            // Username and the document number are read here, before the try, so a null
            // setProfileBody throws from this point and is not caught.
            var userName = string.IsNullOrEmpty(setProfileBody.Username) ? string.Empty : setProfileBody.Username;

            // Every dot is removed, not only thousands separators. An input such as "a.b" becomes
            // "ab".
            documentNumber = documentNumber.Replace(".", "");
            userName = userName.Replace(".", "");

            // Failures past this point fall back to the empty profileBody rather than propagating.
            try
            {
                // A 7-character TelefonoSecundario gets "1" prepended, so "5551234" becomes
                // "15551234". Any other length, including null, is passed unchanged. evvanixID is
                // not null-checked, so a null there throws and is caught below.
                profileBody = new SetProfileBody()
                {
                    TipoCliente = setProfileBody.TipoCliente,
                    Username = userName,
                    Nombre = string.IsNullOrEmpty(setProfileBody.Nombre) ? string.Empty : setProfileBody.Nombre,
                    SegundoNombre = string.IsNullOrEmpty(setProfileBody.SegundoNombre) ? string.Empty : setProfileBody.SegundoNombre,
                    ApellidoPaterno = string.IsNullOrEmpty(setProfileBody.ApellidoPaterno) ? string.Empty : setProfileBody.ApellidoPaterno,
                    ApellidoMaterno = string.IsNullOrEmpty(setProfileBody.ApellidoMaterno) ? string.Empty : setProfileBody.ApellidoMaterno,
                    TelefonoPrincipal = string.IsNullOrEmpty(setProfileBody.TelefonoPrincipal) ? string.Empty : setProfileBody.TelefonoPrincipal,
                    TelefonoSecundario = setProfileBody.TelefonoSecundario?.Length == 7 ? "1" + setProfileBody.TelefonoSecundario : setProfileBody.TelefonoSecundario,
                    Email = string.IsNullOrEmpty(setProfileBody.Email) ? string.Empty : setProfileBody.Email,
                    NumeroDocumentoUsuario = documentNumber,
                    ConsentimientoMarketing = setProfileBody.ConsentimientoMarketing,
                    Origen = "ONEHUB",
                    ComunicacionPorSms = setProfileBody.ComunicacionPorSms,
                    ComunicacionPorEmail = setProfileBody.ComunicacionPorEmail,
                    evvanixID = setProfileBody.evvanixID.Replace(".", ""),
                    Uso = setProfileBody.Uso,
                };
            }
            catch (Exception ex)
            {
                // Only the message reaches the console. SetProfile still sends the fallback body.
                Console.WriteLine("PrepareBodySetProfile Exception : " + ex.Message);
            }
            // This is either the normalised copy or the empty fallback. It is never the caller's
            // own object.
            return profileBody;
        }

        public async Task<ServiceResponse> SetProfileMigration(string evvanixID, string userName, string nombre, string apellidoPaterno, string telefonoPrincipal, string email, string tipoDocumentoUsuario, string numeroDocumentoUsuario, string uso)
        {
            // This uses the same gate as SetProfile.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = Properties.BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.SetProfileMigrationRequest();
            // The Funcionalidad is "setProfile", the same as SetProfile, but the request type and
            // delegate method are the migration-specific ones.
            var header = PrepareHeader("setProfile");

            // There are nine string parameters with no type difference between them, so the
            // argument order here must match the helper exactly.
            var body = PrepareBodySetProfileMigration(evvanixID, userName, nombre, apellidoPaterno, telefonoPrincipal, email, tipoDocumentoUsuario, numeroDocumentoUsuario, uso);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.SetProfileMigration(request);
            return response;

        }

        /// <summary>
        /// Builds the migration profile as a company ("Empresa") client whose IdCliente equals the
        /// dot-stripped document number.
        /// </summary>
        private static SetProfileMigrationBody PrepareBodySetProfileMigration(string evvanixID, string userName, string nombre, string apellidoPaterno, string telefonoPrincipal, string email, string tipoDocumentoUsuario, string numeroDocumentoUsuario, string uso)
        {
            // This is the empty fallback returned when anything in the try throws.
            var profileBody = new SetProfileMigrationBody();

            try
            {
                // Replace runs before the null checks below. A null document number or username
                // throws here, and the empty body from the top is returned.
                numeroDocumentoUsuario = numeroDocumentoUsuario.Replace(".", "");
                // userName is cleaned in place. The later IsNullOrEmpty check then only matters
                // for an empty string, because null would already have thrown here.
                userName = userName.Replace(".", "");
                // evvanixID is only tested for emptiness. A non-empty value is replaced by
                // tipoDocumentoUsuario + "-" + cleaned number, so "X" and "1.234.567" give
                // "X-1234567". An empty or null evvanixID gives "".
                profileBody = new SetProfileMigrationBody()
                {
                    TipoCliente = "Empresa",
                    Username = string.IsNullOrEmpty(userName) ? string.Empty : userName,
                    Nombre = string.IsNullOrEmpty(nombre) ? string.Empty : nombre,
                    ApellidoPaterno = string.IsNullOrEmpty(apellidoPaterno) ? string.Empty : apellidoPaterno,
                    TelefonoPrincipal = string.IsNullOrEmpty(telefonoPrincipal) ? string.Empty : telefonoPrincipal,
                    Email = string.IsNullOrEmpty(email) ? string.Empty : email,
                    TipoDocumentoUsuario = string.IsNullOrEmpty(tipoDocumentoUsuario) ? string.Empty : tipoDocumentoUsuario,
                    NumeroDocumentoUsuario = string.IsNullOrEmpty(numeroDocumentoUsuario) ? string.Empty : numeroDocumentoUsuario,
                    Origen = "ONEHUB",
                    IdCliente = string.IsNullOrEmpty(numeroDocumentoUsuario) ? string.Empty : numeroDocumentoUsuario,
                    evvanixID = string.IsNullOrEmpty(evvanixID) ? string.Empty : tipoDocumentoUsuario + "-" + numeroDocumentoUsuario,
                    Uso = string.IsNullOrEmpty(uso) ? string.Empty : uso
                };
            }
            catch (Exception ex)
            {
                // This is logged only. SetProfileMigration still sends the empty body.
                Console.WriteLine("PrepareBodySetProfileMigration Exception : " + ex.Message);
            }
            // This is either the built migration body or the empty fallback.
            return profileBody;
        }

        public async Task<ServiceResponse> ChangeEmail(string idCliente, string userName, string email, bool comunicacionPorSms, bool comunicadoPorEmail)
        {
            // This uses the same gate as the other User-region methods.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.ChangeEmailRequest();
            var header = PrepareHeader("changeEmail");

            // The last parameter is named comunicadoPorEmail but is written under the
            // ComunicacionPorEmail key by the helper.
            var body = PrepareBodyChangeEmail(idCliente, userName, email, comunicacionPorSms, comunicadoPorEmail);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.ChangeEmail(request);
            return response;
        }

        private static ChangeEmailBody PrepareBodyChangeEmail(string idCliente, string userName, string email, bool comunicacionPorSms, bool comunicadoPorEmail)
        {
            // The key is written "IdCleinte" as it stands, and which property receives idCliente
            // depends on that spelling in ChangeEmailBody. The flags are sent as quoted
            // "True"/"False".
            var body = "{\r\n     \"IdCleinte\":  " + JsonConvert.ToString(idCliente) + ",\r\n            \"Username\":  " + JsonConvert.ToString(userName) + ",\r\n       \"Email\":  " + JsonConvert.ToString(email) + ",\r\n     \"ComunicacionPorSms\": \"" + comunicacionPorSms.ToString() + "\",\r\n        \"ComunicacionPorEmail\": \"" + comunicadoPorEmail.ToString() + "\",\r\n     }";
            // The text ends with a trailing comma before the closing brace. The parse runs without
            // a try, so any failure faults ChangeEmail's task.
            var requestBody = JsonConvert.DeserializeObject<ChangeEmailBody>(body);

            // Which property holds idCliente depends on how ChangeEmailBody maps the "IdCleinte"
            // key.
            return requestBody;
        }
        public async Task<ServiceResponse> CheckClientNumber(string idCliente, string numeroSuministro, bool comunicacionPorSms, bool comunicadoPorEmail)
        {
            // The supply number is normalised by SupplyCOLCast before validation and before the
            // body is built.
            numeroSuministro = ValidationUtility.SupplyCOLCast(numeroSuministro);
            // The gate runs after the cast. Rejected calls return ERROR_MINIMAL_PARAMS without
            // using the normalised number.
            bool validate = ValidateCountryParams();
            ServiceResponse response = new ServiceResponse();

            if (validate == true)
            {
                response.Success = false;
                response.Message = BusinessConstants.ERROR_MINIMAL_PARAMS;
                return response;
            }

            var request = new Data.models.Request.User.Update.CheckClientNumberRequest();
            var header = PrepareHeader("checkClientNumber");

            // The already-cast supply number is what the helper escapes into the body.
            var body = PrepareBodyCheckClientNumber(idCliente, numeroSuministro, comunicacionPorSms, comunicadoPorEmail);

            request.Body = body;
            request.Header = header;
            response = await UserServiceDelegate.Instance.CheckClientNumber(request);
            return response;
        }

        private static CheckClientNumberBody PrepareBodyCheckClientNumber(string idCliente, string numeroSuministro, bool comunicacionPorSms, bool comunicadoPorEmail)
        {
            // This uses the same "IdCleinte" key and quoted-boolean format as the e-mail change
            // body.
            var body = "{\r\n     \"IdCleinte\":  " + JsonConvert.ToString(idCliente) + ",\r\n            \"NumeroSuministro\":  " + JsonConvert.ToString(numeroSuministro) + ",\r\n    \"ComunicacionPorSms\": \"" + comunicacionPorSms.ToString() + "\",\r\n        \"ComunicacionPorEmail\": \"" + comunicadoPorEmail.ToString() + "\",\r\n     }";
            // This is parsed without a try, like the e-mail change. An exception propagates to
            // CheckClientNumber's caller.
            var requestBody = JsonConvert.DeserializeObject<CheckClientNumberBody>(body);

            // This is returned as parsed. Nothing checks that the supply number survived the round
            // trip.
            return requestBody;
        }
        #endregion

    }
}
