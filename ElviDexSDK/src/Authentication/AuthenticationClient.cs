/*
 * Signs in with client credentials at the token endpoint of the auth URL from the platform config,
 * stores the access token, then raises AuthenticationStatusChanged. GetUserId reads the subject
 * claim from the payload of a token, either the one passed in or the stored one.
 */
using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Threading.Tasks;

namespace ElviDex.SDK.Authentication
{
    /// <inheritdoc/>
    public class AuthenticationClient : IAuthenticationClient
    {
        private readonly PlatformClient platformClient;
        private readonly string clientId;

        public AuthenticationClient(PlatformClient platformClient, string clientId)
        {
            this.platformClient = platformClient;
            this.clientId = clientId;
        }

        /// <inheritdoc/>
        public event AuthStatusChangedEventHandler AuthenticationStatusChanged;

        /// <inheritdoc/>
        public string AccessToken { get; private set; }

        /// <inheritdoc/>
        public async Task Login()
        {
            var config = await platformClient.GetConfig().ConfigureAwait(false);
            // TrimEnd keeps a trailing slash in the configured URL from producing a double slash
            // before "token".
            var token = await platformClient.Request<JObject, object>(config.AuthUrl.TrimEnd('/') + "/token", RequestType.Post,
                new { grant_type = "client_credentials", client_id = clientId }, false).ConfigureAwait(false);
            // The token is stored before the event fires, so handlers already see the new value.
            AccessToken = (string)token["access_token"];
            AuthenticationStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        public string GetUserId(string accessToken = null)
        {
            // An explicit token takes precedence over the stored one; with neither, the result is
            // null.
            var token = accessToken ?? AccessToken;
            if (token == null)
                return null;

            // the payload is the second, base64url-encoded part of the token
            var payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
            // Pads the payload to a multiple of four for base64. A length of 22 gets (4 − 2) % 4 =
            // 2 characters of "=", while a length of 24 gets (4 − 0) % 4 = 0.
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            // The payload decodes as UTF-8 JSON. Its "sub" claim is returned, or null when the
            // claim is missing.
            return (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)))["sub"];
        }
    }
}
