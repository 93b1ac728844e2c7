/*
 * Creates HttpClient instances whose handler checks server certificates against pinned SHA-256
 * fingerprints, held as JSON in a shared remote-config object. SSLValues must be set before
 * requests run, because the callback parses that JSON on every handshake. The callback then picks
 * the first listed domain found in the request host. It accepts the certificate only if some chain
 * element hashes to one of that domain's keys and there are no policy errors. Requests to the
 * accounts provider skip pinning and rely on standard validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using Data.models.Security;

namespace Data.services.Base
{
    public class SSLRemoteConfigValues
    {
        static SSLRemoteConfigValues instance;
        public static SSLRemoteConfigValues Instance
        {
            get
            {
                // Created on first access, and every later caller gets the same object, so values
                // set on it reach all handlers.
                if (instance == null)
                {
                    instance = new SSLRemoteConfigValues();
                }

                return instance;
            }
        }
        public string SSLExceptionMessage { get; set; }
        public string SSLValues { get; set; }
    }

    public static class ServicePointConfiguration
    {

        public static List<Data.models.Security.SSLPinningKeys.DomainList> iSSLValues;

        public static HttpClient config(List<Data.models.Security.SSLPinningKeys.DomainList> SSLValues = null)
        {
            HttpClientHandler handler = new HttpClientHandler();

            handler.ServerCertificateCustomValidationCallback = ValidateServerCertificateAND;

            return new HttpClient(handler);
        }

        static bool ValidateServerCertificateAND(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors policy)
        {
            bool accepted = false;
            // The sender is the outgoing request, which supplies the URI and host checked below.
            HttpRequestMessage req = (HttpRequestMessage)sender;
            var SSLValuesRC = SSLRemoteConfigValues.Instance.SSLValues;

            // When no pin data has loaded, the accounts provider can still be reached under
            // ordinary chain validation.
            if (req.RequestUri.ToString().Contains("https://accounts.provider.example") && SSLValuesRC == null)
            {
                return policy == System.Net.Security.SslPolicyErrors.None;
            }

            var pinningKeys = SSLPinningKeysAND.FromJson(SSLValuesRC);
            SSLPinningKeysAND.DomainItem item = null;

            foreach (var domain in pinningKeys.DomainList)
            {
                // This is a substring match on the host, so an entry for a parent domain also
                // covers its subdomains, and the first match in list order wins.
                if (req.RequestUri.Host.Contains(domain.Domain))
                {
                    item = domain;
                    break;
                }
            }

            try
            {
                if (req.RequestUri.ToString().Contains("https://accounts.provider.example"))
                {
                    return policy == System.Net.Security.SslPolicyErrors.None;
                }

                if (chain != null && chain.ChainElements.Count > 0)
                {
                    if (item == null)
                    {
                        // A host with no pin entry is rejected.
                        return accepted;
                    }

                    // Excluded domains fall back to ordinary validation with no pin comparison.
                    if (item.Exclude)
                    {
                        accepted = policy == System.Net.Security.SslPolicyErrors.None;
                    }
                    else
                    {
                        foreach (X509ChainElement element in chain.ChainElements)
                        {
                            using (System.Security.Cryptography.SHA256 hash = System.Security.Cryptography.SHA256.Create())
                            {
                                byte[] bytes = hash.ComputeHash(element.Certificate.RawData);
                                // Bytes 0xAB, 0x01 become AB-01 and then AB01, and this is
                                // compared with the keys ignoring case.
                                string sha256Representation = BitConverter.ToString(bytes).Replace("-", "").ToUpper();

                                if (item.Keys.Any(x => string.Equals(x, sha256Representation, StringComparison.CurrentCultureIgnoreCase)))
                                {
                                    accepted = policy == System.Net.Security.SslPolicyErrors.None;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the checks is logged and leaves the certificate rejected.
                Console.WriteLine("ServiceBase::ValidateServerCertificateAND-> " + ex.Message);
            }
            return accepted;
        }

        /// <summary>
        /// Hashes the DER export of a certificate into the same uppercase hex form used for pin
        /// keys.
        /// </summary>
        static string getSHA256hex(System.Security.Cryptography.X509Certificates.X509Certificate cert)
        {
            var sha256 = System.Security.Cryptography.SHA256.Create();
            var certBytes = cert.Export(X509ContentType.Cert);
            var data = sha256.ComputeHash(certBytes);
            string hash = BitConverter.ToString(data).Replace("-", "").ToUpper();

            return hash;
        }
    }
}
