/*
 * Builds a JWT-style assertion from the environment's public key, posts it to the token endpoint,
 * and caches the returned token in a static field that all instances share. GetToken returns the
 * cached token while it is unexpired, unless a refresh is forced. On any failure it reports the
 * exception, clears the cache and returns null.
 */
namespace Zenriria.SAL {
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Threading.Tasks;
    using Syretia.Authorization.Api.Models;
    using Zenriria.Model;
    using Xamarin;

    /// <summary>
    /// Gets the token that authorizes the app's calls, and keeps it until it expires or a call finds it invalid.
    /// </summary>
    public class AuthorisationSAL {
        /// <summary>
        /// Static, so every AuthorisationSAL instance reads and replaces the same cached token.
        /// </summary>
        private static Token token;

        public async Task<Token> GetToken(bool forceGetToken) {
            // The cached token is reused only when all three hold: no forced refresh, a token is
            // present, and its Expires is still later than the current UTC time.
            if (!forceGetToken && token != null && token.Expires > DateTime.UtcNow) {
                return token;
            }

            try {
                var link = BaseModel.Environment.BaseUrl() + "/authorization/token";
                var issuedAt = DateTimeOffset.UtcNow;
                var header = new AuthorisationHeader() { Algorithm = "none", Type = "JWT" };
                // The assertion claims a one-hour lifetime: if IssuedAt is 1000 seconds, Expires
                // is 4600.
                var claimSet = new AuthorisationClaimSet() {
                    Issuer = BaseModel.Environment.GetPublicKey(),
                    Scope = "api",
                    Audience = link,
                    IssuedAt = issuedAt.ToUnixTimeSeconds(),
                    Expires = issuedAt.AddHours(1).ToUnixTimeSeconds(),
                };
                // The header and the claims, each as Base64 of its JSON, are joined by dots, and
                // the signature part after the last dot is left empty to match the "none"
                // algorithm.
                var assertion = Encode(header) + "." + Encode(claimSet) + ".";

                using (var client = new HttpClient()) {
                    var response = await client.PostAsync(link, new StringContent(assertion, Encoding.UTF8, "text/plain"));
                    // Throws on a non-success status, and the catch turns that into a null token.
                    response.EnsureSuccessStatusCode();
                    var responseToken = (ResponseToken)new DataContractJsonSerializer(typeof(ResponseToken)).ReadObject(await response.Content.ReadAsStreamAsync());
                    // The expiry is counted from the moment the reply is read, using the lifetime
                    // in seconds that the server returned. For example, Expires 3600 makes the
                    // token valid until one hour after now, independent of the assertion's own
                    // expiry.
                    token = new Token() { Value = responseToken.Token, Expires = DateTime.UtcNow.AddSeconds(responseToken.Expires) };
                }
            } catch (Exception ex) {
                Insights.Report(ex);
                // Clears the cache so the next call requests a new token, rather than reusing one
                // that a forced refresh failed to replace.
                token = null;
            }

            return token;
        }

        private static string Encode<T>(T item) {
            using (var stream = new MemoryStream()) {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, item);
                // Standard Base64 of the serializer's JSON bytes, with any padding kept.
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
