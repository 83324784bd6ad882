/*
 * Holds what is needed to work with a geometry backend model session: the clients, the current
 * token and how to renew it, the model ids, scopes, base URI, default headers and the model data
 * the session was opened with. The constructor derives SessionId from that model data through the
 * geometry backend client. RefreshSession and RefreshToken replace ModelData, SessionId and Token
 * in place, so callers sharing one instance see the renewed values. Dispose closes the session
 * once.
 */
using ElviDex.SDK.Client;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <inheritdoc/>
    public class GeometryBackendContext : IGeometryBackendContext
    {
        public GeometryBackendContext(
            IPlatformClient platformClient,
            IGeometryBackendClient geometryBackendClient,
            IGeometryBackendTokenGenerator tokenGenerator,
            string token,
            string ticket,
            string platformModelId,
            string geometryBackendModelId,
            IEnumerable<TokenScopeEnum> scopes,
            string baseRequestUri,
            GeometryBackendResultDto modelData,
            HttpHeadersType defaultRequestHeaders)
        {
            PlatformClient = platformClient;
            GeometryBackendClient = geometryBackendClient;
            TokenGenerator = tokenGenerator;
            Token = token;
            Ticket = ticket;
            PlatformModelId = platformModelId;
            GeometryBackendModelId = geometryBackendModelId;
            Scopes = scopes;
            BaseRequestUri = baseRequestUri;
            ModelData = modelData;
            DefaultRequestHeaders = defaultRequestHeaders;
            // SessionId is the client's reading of ModelData; if it is null or empty, Dispose will
            // not close anything.
            SessionId = GeometryBackendClient.GetSessionId(ModelData);
        }

        /// <inheritdoc/>
        public IPlatformClient? PlatformClient { get; }

        /// <inheritdoc/>
        public IGeometryBackendClient GeometryBackendClient { get; }

        /// <inheritdoc/>
        public IGeometryBackendTokenGenerator? TokenGenerator { get; }

        /// <inheritdoc/>
        public HttpHeadersType DefaultRequestHeaders { get; }

        /// <inheritdoc/>
        public string Token { get; private set; }

        /// <inheritdoc/>
        public string? PlatformModelId { get; }

        /// <inheritdoc/>
        public string GeometryBackendModelId { get; }

        /// <inheritdoc/>
        public IEnumerable<TokenScopeEnum> Scopes { get; }

        /// <inheritdoc/>
        public string BaseRequestUri { get; }

        /// <inheritdoc/>
        public GeometryBackendResultDto ModelData { get; private set; }

        /// <inheritdoc/>
        public string? SessionId { get; private set; }

        /// <inheritdoc/>
        public string? Ticket { get; }

        /// <summary>
        /// Derives the base URI without the version suffix, for example "base/api/v2" gives "base".
        /// A URI without that ending, or null, is returned as is.
        /// </summary>
        public string BaseRequestUriV1
        {
            get
            {
                var baseUri = BaseRequestUri;
                var v2Suffix = "/api/v2";

                if (baseUri != null && baseUri.EndsWith(v2Suffix))
                {
                    baseUri = baseUri.Replace(v2Suffix, "");
                }

                return baseUri;
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Clearing SessionId after closing makes a second Dispose do nothing.
            if (!String.IsNullOrEmpty(SessionId))
            {
                GeometryBackendClient.CloseSessionContext(this);
                SessionId = null;
            }
        }

        /// <inheritdoc/>
        public async Task<bool> RefreshSession()
        {
            var newModelData = await GeometryBackendClient.RefreshSession(this);
            var newSessionId = GeometryBackendClient.GetSessionId(newModelData);

            // When the refresh yields no session id, the old ModelData and SessionId are kept and
            // false is returned.
            if (newSessionId != default)
            {
                ModelData = newModelData;
                SessionId = newSessionId;
                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public async Task<bool> RefreshToken()
        {
            // The token generator is tried before the platform client. With neither available, or
            // without a platform model id, Token is left unchanged and false is returned.
            if (TokenGenerator != null)
            {
                Token = await TokenGenerator.CreateToken(GeometryBackendModelId, Scopes);
                return true;
            }
            else if (PlatformClient != null && PlatformModelId != null)
            {
                // The geometry backend client converts the scopes to the platform's scope type
                // before the platform token API is asked for a new access token.
                var result = await PlatformClient.TokenApi.Create(
                    PlatformModelId,
                    GeometryBackendClient.ConvertScopes(Scopes));

                Token = result.Data.AccessToken;
                return true;
            }

            return false;
        }
    }
}
