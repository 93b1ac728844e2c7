// Stand-in for the company's backend API: the token endpoints of the replacement server.
// - client credentials (grant_type=client_credentials, form) at every service's token path:
//   ESB "/{service}/token", user-identity "/api/{service}/oauth2";
// - the identity provider's /oauth2/token (HTTP Basic client authentication, form) with the
//   password, refresh_token and authorization_code grants, answering the DataSession shape with
//   an HS256 JWT id_token whose claims are sub (evvanixId) and email; a failed password grant
//   for a name of the legacy store carries its "exuid" header;
// - /oauth2/authorize, which hands out the code of the authorization_code grant for the account
//   linked to the social provider named by fidp.
// Only the access tokens issued here pass the bearer check of the operations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Backend
{
    public sealed class Tokens
    {
        const int ExpiresIn = 3600;

        readonly Store store;
        readonly byte[] signingKey = RandomNumberGenerator.GetBytes(32);
        /// <summary>Issued access tokens, with the evvanixId of their user (null for client credentials).</summary>
        readonly Dictionary<string, string> accessTokens = new Dictionary<string, string>();
        readonly Dictionary<string, string> refreshTokens = new Dictionary<string, string>();
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();

        public Tokens(Store store)
        {
            this.store = store;
            store.Tokens = this;
        }

        /// <summary>
        /// A refresh token of the user, as a log-in hands out, for the sign-ins that the migration
        /// operations make (autologin, reverse merge).
        /// </summary>
        public string IssueRefreshToken(User user)
        {
            lock (store)
            {
                string refreshToken = NewToken("rt");
                refreshTokens[refreshToken] = user.EvvanixId;
                return refreshToken;
            }
        }

        /// <summary>Whether the request carries "Authorization: Bearer t" with a token issued here.</summary>
        public bool IsAuthorized(HttpRequest request)
        {
            string header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            lock (store)
            {
                return accessTokens.ContainsKey(header.Substring(7).Trim());
            }
        }

        public IResult ClientCredentials(IFormCollection form)
        {
            if (form["grant_type"].ToString() != "client_credentials")
            {
                return OAuthError(400, "unsupported_grant_type", "Only client_credentials is served here.");
            }

            if (string.IsNullOrEmpty(form["client_id"]) || string.IsNullOrEmpty(form["client_secret"]))
            {
                return OAuthError(401, "invalid_client", "client_id and client_secret are required.");
            }

            lock (store)
            {
                string token = NewToken("at");
                accessTokens[token] = null;

                return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = ExpiresIn }, Json.Options);
            }
        }

        /// <summary>POST /oauth2/token.</summary>
        public IResult Token(HttpRequest request, IFormCollection form)
        {
            string clientId = BasicClientId(request);
            if (clientId == null)
            {
                return OAuthError(401, "invalid_client", "HTTP Basic client authentication is required.");
            }

            lock (store)
            {
                User user;
                string refreshToken = null;

                switch (form["grant_type"].ToString())
                {
                    case "password":
                        user = store.UserByLogin(form["username"].ToString());
                        if (user == null || user.Password != form["password"].ToString())
                        {
                            // A name of the legacy store: the app is told its exuid to go on there.
                            string exuid = user == null ? store.LegacyByLogin(form["username"].ToString())?.Exuid : null;
                            if (exuid != null)
                            {
                                request.HttpContext.Response.Headers["exuid"] = exuid;
                            }

                            return OAuthError(400, "invalid_grant", "Authentication failed for " + form["username"]);
                        }
                        break;
                    case "refresh_token":
                        refreshToken = form["refresh_token"].ToString();
                        user = refreshTokens.TryGetValue(refreshToken, out string owner) ? store.UserByEvvanixId(owner) : null;
                        if (user == null)
                        {
                            return OAuthError(400, "invalid_grant", "Unknown refresh token.");
                        }
                        break;
                    case "authorization_code":
                        user = codes.Remove(form["code"].ToString(), out string codeOwner) ? store.UserByEvvanixId(codeOwner) : null;
                        if (user == null)
                        {
                            return OAuthError(400, "invalid_grant", "Unknown or used authorization code.");
                        }
                        break;
                    default:
                        return OAuthError(400, "unsupported_grant_type", "Unsupported grant_type " + form["grant_type"]);
                }

                string accessToken = NewToken("at");
                accessTokens[accessToken] = user.EvvanixId;
                if (refreshToken == null)
                {
                    refreshToken = NewToken("rt");
                    refreshTokens[refreshToken] = user.EvvanixId;
                }

                string issuer = request.Scheme + "://" + request.Host;

                return Results.Json(new
                {
                    refresh_token = refreshToken,
                    token_type = "Bearer",
                    access_token = accessToken,
                    scope = "openid",
                    id_token = IdToken(user, clientId, issuer),
                    expires_in = ExpiresIn.ToString()
                }, Json.Options);
            }
        }

        /// <summary>GET /oauth2/authorize: redirects to redirect_uri with a code, or with error=access_denied.</summary>
        public IResult Authorize(HttpRequest request)
        {
            string redirectUri = request.Query["redirect_uri"].ToString();
            string provider = request.Query["fidp"].ToString();

            lock (store)
            {
                var user = store.Users.FirstOrDefault(u => u.SocialProviders.Contains(provider));
                if (request.Query["response_type"].ToString() != "code" || user == null)
                {
                    return Results.Redirect(QueryHelpers.AddQueryString(redirectUri, "error", "access_denied"));
                }

                string code = NewToken("code");
                codes[code] = user.EvvanixId;

                return Results.Redirect(QueryHelpers.AddQueryString(redirectUri, "code", code));
            }
        }

        string IdToken(User user, string audience, string issuer)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string header = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new { alg = "HS256", typ = "JWT" }, Json.Options));
            string payload = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new
            {
                iss = issuer,
                sub = user.EvvanixId,
                aud = audience,
                email = user.Email,
                iat = now,
                exp = now + ExpiresIn
            }, Json.Options));
            string signature = Base64Url(HMACSHA256.HashData(signingKey, Encoding.ASCII.GetBytes(header + "." + payload)));

            return header + "." + payload + "." + signature;
        }

        /// <summary>The client id of an "Authorization: Basic" header with an id and a secret; null otherwise.</summary>
        static string BasicClientId(HttpRequest request)
        {
            string header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string[] credentials;
            try
            {
                credentials = Encoding.Latin1.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':', 2);
            }
            catch (FormatException)
            {
                return null;
            }

            return credentials.Length == 2 && credentials[0] != "" && credentials[1] != "" ? credentials[0] : null;
        }

        static IResult OAuthError(int status, string error, string description)
        {
            return Results.Json(new { error, error_description = description }, Json.Options, statusCode: status);
        }

        static string NewToken(string prefix)
        {
            return prefix + "-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }

        static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
