// Stand-in for the company's backend API: the REST-style operations, mainly the user-identity
// (UID) family: POST/GET/PATCH/DELETE on a path, some with the evvanixId appended, replying
// {code, message, data} with HTTP 200 and {code, message, errors} with HTTP 400/403/409.
//
// Adding an operation: one static method anywhere in this assembly, e.g.
//
//     [Rest("POST", "/register/createVerifyOTP")]
//     static IResult VerifyOtp(RestCall call)
//     {
//         ...
//         return Uid.Ok(new { success = true });
//     }
//
// A path that ends with "/" takes one more segment, the id, given as call.Id
// (e.g. "/register/retrieveConsentIdAccount/" + evvanixId).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Backend
{
    /// <summary>Marks a handler of the REST operation (method, path).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class RestAttribute : Attribute
    {
        public RestAttribute(string method, string path)
        {
            Method = method;
            Path = path;
        }

        public string Method { get; }
        public string Path { get; }
    }

    /// <summary>One REST call as a handler sees it.</summary>
    public sealed class RestCall
    {
        public Store Store { get; init; }
        public string Method { get; init; }
        public string Path { get; init; }
        /// <summary>The segment after a path registered with a trailing "/"; null otherwise.</summary>
        public string Id { get; init; }
        public HttpRequest Request { get; init; }
        /// <summary>The body parsed as JSON whatever the content type; null when empty.</summary>
        public JsonNode Body { get; init; }

        /// <summary>A query-string value ("" when absent).</summary>
        public string Query(string name)
        {
            return Request.Query[name].ToString();
        }

        /// <summary>A top-level body field as text (null when absent); the name is matched ignoring case.</summary>
        public string Str(string name)
        {
            return (Body as JsonObject)?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
        }
    }

    /// <summary>The reply shapes of the user-identity services.</summary>
    public static class Uid
    {
        public static IResult Ok(object data, string message = "OK")
        {
            return Reply(200, message, data);
        }

        /// <summary>HTTP 200 with a code of the operation's own (e.g. 20001).</summary>
        public static IResult Reply(int code, string message, object data)
        {
            return Results.Json(new { code, message, data }, Json.Options);
        }

        public static IResult Error(int status, int code, string message, object errors = null)
        {
            return Results.Json(new { code, message, errors }, Json.Options, statusCode: status);
        }

        /// <summary>
        /// A query value that the app encrypts outside production (personalId, personalIdCountry):
        /// AES-ECB under the default key, base64url. Plain values (as production sends) come back as they are.
        /// </summary>
        public static string Decrypt(string value)
        {
            try
            {
                string base64 = value.Replace('-', '+').Replace('_', '/');
                base64 += new string('=', (4 - base64.Length % 4) % 4);
                using (var aes = Aes.Create())
                {
                    aes.Key = Encoding.ASCII.GetBytes("PLACEHOLDER_DEFAULT_AES_KEY_0001");
                    return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(base64), PaddingMode.PKCS7));
                }
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                return value;
            }
        }
    }
}
