/*
 * Keeps static, process-wide lookup tables that the service delegates share: token slots keyed by
 * delegate type, token slots keyed by a service name, and two name-to-address tables for obtaining
 * access tokens, one for a UAT environment and one for production. Every delegate reads and writes
 * the same dictionaries, so a value written by one call is seen by all later calls. The 401
 * handlers shown reset an entry to string.Empty before retrying, which is how a slot gets cleared.
 */
using Data.models.Enums;
using Data.models.Request.Common.Promotion;
using Data.models.Response.Common.Validation;
using Data.models.Response.Product.ERG;
using Data.models.Response.Product.ERG.CAE;
using Data.models.Response.Promotion;
using Data.models.Response.Promotion.ERG.CAE;
using Data.models.Response.Promotion.ERG.DTT;
using Data.models.Response.Property.ZipCode;
using Data.services.Delegate;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Data.services.Caching
{
    public class ServiceDataManager
    {
        /// <summary>
        /// Token slots keyed by the delegate's runtime type, as RegistrationFastServiceDelegate
        /// writes Instance.GetType() here on a 401. Reading a type that is not listed throws
        /// KeyNotFoundException, while assigning through the indexer adds the key.
        /// </summary>
        public static Dictionary<Type, string> tokensServices = new Dictionary<Type, string>()
        {
            {typeof(AddressServiceDelegate), string.Empty },
            {typeof(CaseServiceDelegate), string.Empty },
            {typeof(ClientServiceDelegate), string.Empty },
            {typeof(ConsumptionServiceDelegate), string.Empty },
            {typeof(DebtServiceDelegate), string.Empty },
            {typeof(EmergencyServiceDelegate), string.Empty },
            {typeof(InvoiceServiceDelegate), string.Empty },
            {typeof(OrderServiceDelegate), string.Empty },
            {typeof(PaymentMethodServiceDelegate), string.Empty },
            {typeof(PaymentServiceDelegate), string.Empty },
            {typeof(SupplyServiceDelegate), string.Empty },
            {typeof(UserServiceDelegate), string.Empty},
            {typeof(NotificationsServicesDelegate), string.Empty},

            {typeof(AgreementServiceDelegate), string.Empty},
            {typeof(EmailServicesDelegate), string.Empty},
            { typeof(SelfReadingServiceDelegate),string.Empty },
            { typeof(UniqueServiceDelegate),string.Empty },
            { typeof(RegistrationFastServiceDelegate), string.Empty },
            {typeof(GetClientInfoDelegate), string.Empty }, 
            { typeof(DocumentServiceDelegate), string.Empty },
        };

        /// <summary>
        /// A second set of slots keyed by delegate type, covering the registration, migration,
        /// provisioning, profile and status-change delegates.
        /// </summary>
        public static Dictionary<Type, string> tokensServicesUID = new Dictionary<Type, string>()
        {
            {typeof(RegisterAccountServiceDelegate), string.Empty },
            {typeof(RegisterConsentServiceDelegate), string.Empty },
            {typeof(RegisterOTPServiceDelegate), string.Empty },
            {typeof(MigrationAccountServiceDelegate), string.Empty },
            {typeof(MigrationAccountEvvanixIdServiceDelegate), string.Empty },
            {typeof(MigrationLegacyServiceDelegate), string.Empty },
            {typeof(ProfileServiceDelegate), string.Empty },
            {typeof(ProvisioningResetServiceDelegate), string.Empty },
            {typeof(ProvisioningChangeServiceDelegate),string.Empty },
            {typeof(ChangeStatusServiceDelegate), string.Empty }
        };

        /// <summary>
        /// Single settable address with no initial value, so it stays null until some caller
        /// assigns it.
        /// </summary>
        public static string AccessTokenURL { get; set; }

        /// <summary>
        /// Token endpoints for the UAT environment by service name; it has the same six keys as
        /// AccessTokenURLs, so a name valid in one table is valid in the other.
        /// </summary>
        public static Dictionary<string, string> AccessTokenUATURLs = new Dictionary<string, string>()
        {
            {"registration", "https://api-qual.gateway.example/api/registration/oauth2" },
            {"migration", "https://api-qual.gateway.example/api/migration/oauth2" },
            {"provisioning", "https://api-qual.gateway.example/api/provisioning/oauth2" },
            {"profile", "https://api-qual.gateway.example/api/profile/oauth2" },
            {"backoffice", "https://api-qual.gateway.example/api/backoffice/oauth2" },
            {"social", "https://api-qual.gateway.example/api/social/oauth2" },


        };

        public static Dictionary<string, string> AccessTokenURLs = new Dictionary<string, string>()
        {
            {"registration", "https://api-prod.gateway.example/api/registration/oauth2" },
            {"migration", "https://api-prod.gateway.example/api/migration/oauth2" },
            {"provisioning", "https://api-prod.gateway.example/api/provisioning/oauth2" },
            {"profile", "https://api-prod.gateway.example/api/profile/oauth2" },
            {"backoffice", "https://api-prod.gateway.example/api/backoffice/oauth2" },
            {"social", "https://api-prod.gateway.example/api/social/oauth2" },

        };

        /// <summary>
        /// Token slots keyed by service name; RegisterOTPServiceDelegate clears the "registration"
        /// entry on a 401. It holds the six names of the address tables plus "changeStatus", which
        /// has no entry in either address table, so looking that name up there would throw
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> tokensServicesUniqueId = new Dictionary<string, string>()
        {
            {"registration", string.Empty},
            {"migration", string.Empty},
            {"provisioning", string.Empty},
            {"profile", string.Empty},
            {"backoffice", string.Empty},
            {"social", string.Empty},
            {"changeStatus", string.Empty}
        };
    }
}
