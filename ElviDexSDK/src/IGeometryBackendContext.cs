using ElviDex.SDK.Client;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A session on the geometry backend for one model; disposing it closes the session.
    /// </summary>
    public interface IGeometryBackendContext : IDisposable
    {
        /// <summary>
        /// The platform client that issued the token, if any
        /// </summary>
        IPlatformClient PlatformClient { get; }

        /// <summary>
        /// The client that opened the session
        /// </summary>
        IGeometryBackendClient GeometryBackendClient { get; }

        /// <summary>
        /// Creates new tokens, if set
        /// </summary>
        IGeometryBackendTokenGenerator TokenGenerator { get; }

        /// <summary>
        /// Headers sent with every request of this context
        /// </summary>
        HttpHeadersType DefaultRequestHeaders { get; }

        /// <summary>
        /// The geometry backend token
        /// </summary>
        string Token { get; }

        /// <summary>
        /// The model's id on the platform
        /// </summary>
        string PlatformModelId { get; }

        /// <summary>
        /// The model's id on the geometry backend
        /// </summary>
        string GeometryBackendModelId { get; }

        /// <summary>
        /// The token's scopes
        /// </summary>
        IEnumerable<TokenScopeEnum> Scopes { get; }

        /// <summary>
        /// The geometry backend's address, ending in "api/v2"
        /// </summary>
        string BaseRequestUri { get; }

        /// <summary>
        /// The session's model data: parameter and output definitions
        /// </summary>
        GeometryBackendResultDto ModelData { get; }

        /// <summary>
        /// The session id, null once closed
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// The ticket the session was opened with, if any
        /// </summary>
        string Ticket { get; }

        /// <summary>
        /// Opens a new session; <c>false</c> if that failed.
        /// </summary>
        Task<bool> RefreshSession();

        /// <summary>
        /// Gets a new token; <c>false</c> if there is nothing to get it from.
        /// </summary>
        Task<bool> RefreshToken();
    }
}
