/*
 * Keeps a set of pinned domain keys and probes servers with them. WriteKeys replaces the keys
 * stored in the Realm database and appends them to DataManager.SSLValues. ReadAllKeys feeds
 * GetClient, which builds an HttpClient from those stored keys. The AND variants instead read
 * their domain list from JSON in SSLRemoteConfigValues and build their client with no keys. Every
 * probe turns a thrown exception into false instead of passing it on.
 */
using Data.models.Response;
using Data.models.Response.Client;
using Data.models.Response.User.Retrieve;
using Data.models.Security;
using Data.services.Base;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Common.functions.Security
{
    public static class SecurityHelper
    {
        /// <summary>
        /// Service that stores the certificates
        /// </summary>
        public static void WriteKeys(SSLPinningKeys keys)
        {
            // SSLValues is created on first use; later calls keep the existing object and append
            // to its Domains.
            if (DataManager.SSLValues == null)
                DataManager.SSLValues = new SSLPinningKeys();
            // Stored keys are removed first, so the database ends up holding only the domains
            // passed in this call.
            CleanKeys();
            foreach (var dom in keys.Domains)
            {
                DataManager.SSLValues.Domains.Add(dom);
                // Each domain gets its own write transaction, so a failure part way leaves the
                // earlier domains stored.
                DataManager.RealmInstance.Write(() =>
                {
                    DataManager.RealmInstance.Add(dom, update: false);
                });
            }
        }

        public static bool HasKeys() => DataManager.RealmInstance.All<SSLPinningKeys.DomainList>().Any();

        public static List<SSLPinningKeys.DomainList> ReadAllKeys() => DataManager.RealmInstance.All<SSLPinningKeys.DomainList>().ToList();

        public static void CleanKeys()
        {
            if (DataManager.RealmInstance.All<SSLPinningKeys.DomainList>().Any())
                DataManager.RealmInstance.Write(() =>
                {
                    DataManager.RealmInstance.RemoveAll<SSLPinningKeys.DomainList>();
                });
        }
        /// <summary>
        /// Service that listens the background to send a request to HostName to audit the communication with the server
        /// </summary>
        public static async Task<bool> validateRequestAND(string url, HttpMethod method = null)
        {
            var client = GetClientAND();
            client.Timeout = TimeSpan.FromSeconds(10);
            IList<SSLPinningKeysAND.DomainItem> keysDomain = SSLPinningKeysAND.FromJson(SSLRemoteConfigValues.Instance.SSLValues).DomainList;

            // URLs containing either substring are cut down by GetBankString before matching and
            // sending. That call sits outside the try block, so its exception reaches the caller.
            if (url.Contains("rdd") || url.Contains("ejecutarPago"))
                url = GetBankString(url);
            if (keysDomain == null)
                return false;

            var validationDomain = keysDomain.FirstOrDefault(x => url.Contains(x.Domain));

            // A request is sent only when no configured domain is contained in the URL; a matching
            // URL returns true without any network call.
            if (validationDomain is null)
            {
                try
                {
                    var request = new HttpRequestMessage(method is null ? HttpMethod.Get : method, url);

                    // The response status is not inspected, so an error status code still counts
                    // as success; only an exception, including the 10-second timeout, gives false.
                    await client.SendAsync(request);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Service that sends a simple request to HostName and verifies the communication with the server.
        /// </summary>
        public static bool validateRequest(string url, HttpMethod Method = null)
        {
            // A null or empty URL counts as valid without sending anything.
            if (string.IsNullOrEmpty(url))
                return true;
            if (url.Contains("rdd") || url.Contains("ejecutarPago"))
                url = GetBankString(url);
            var client = GetClient();
            client.Timeout = TimeSpan.FromSeconds(10);
            try
            {
                var request = new HttpRequestMessage(Method != null ? Method : HttpMethod.Get, url);

                client.SendAsync(request).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        ///  Service that sends a simple request to HostName and verifies the communication with the server.
        /// </summary>
        public static async Task<bool> validateKeysAND()
        {
            HttpClient _client = GetClientAND();
            _client.Timeout = TimeSpan.FromSeconds(20);
            dynamic keyConfig = null;
            List<SSLPinningKeysAND.DomainItem> keys = new List<SSLPinningKeysAND.DomainItem>();
            string keyAlongsideConfig = SSLRemoteConfigValues.Instance.SSLValues;
            // With no remote config the list stays empty, the loop runs zero times and the result
            // is true; only a parsed config whose DomainList is null returns false.
            if (keyAlongsideConfig != null)
            {
                keyConfig = SSLPinningKeysAND.FromJson(keyAlongsideConfig);
                keys = keyConfig.DomainList;
            }

            if (keys == null)
                return false;
            try
            {
                // Domains are probed one after another over https; the first one that throws ends
                // the loop with false.
                foreach (var item in keys)
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, $"https://{item.Domain}");
                    var response = await _client.SendAsync(request);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// fetch Client
        /// </summary>
        public static HttpClient GetClientAND()
        {
            // Passes null where GetClient passes the stored keys; what the client does with that
            // is decided inside ServicePointConfiguration.config.
            return ServicePointConfiguration.config(null);
        }
        /// <summary>
        ///  Service that sends a simple request to HostName and verifies the communication with the server.
        /// </summary>
        public static async Task<bool> validateKeys()
        {
            var httpClient = GetClient();
            httpClient.Timeout = TimeSpan.FromSeconds(20);
            // With no keys stored the loop is skipped and the result is true.
            List<SSLPinningKeys.DomainList> keys = ReadAllKeys().ToList();

            try
            {
                foreach (var item in keys)
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, $"https://{item.Domain}");
                    var response = await httpClient.SendAsync(request);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static HttpClient GetClient()
        {
            return ServicePointConfiguration.config(ReadAllKeys());
        }

        public static string GetBankString(string url)
        {
            var uri = new Uri(url);
            return uri.GetLeftPart(UriPartial.Authority);
        }
    }
}
