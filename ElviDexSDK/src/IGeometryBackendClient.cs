using ElviDex.SDK.Client;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// Client of the ElviDex geometry backend: sessions, computations, assets and parameter values
    /// </summary>
    public interface IGeometryBackendClient
    {
        /// <summary>
        /// Opens a session on the geometry backend of a platform model, with a token of the given scopes
        /// (plus the owner scope if <paramref name="tryGetOwnerScope"/> is set and the platform grants it).
        /// </summary>
        Task<IGeometryBackendContext> GetSessionContext(string platformModelId, IPlatformClient platformClient,
            IEnumerable<ModelTokenScopeEnum> scopes, bool tryGetOwnerScope, HttpHeadersType defaultRequestHeaders);

        /// <summary>
        /// Computes the outputs for the given parameter values; parameters not given keep their defaults.
        /// </summary>
        Task<IComputationResult> ComputeOutputs(IGeometryBackendContext context, IEnumerable<IParameterData> parameters);

        /// <summary>
        /// The assets of the given format in the outputs of a computation
        /// </summary>
        IEnumerable<IGeometryBackendAsset> GetAllOutputAssetsForFormat(IGeometryBackendContext context, IComputationResult computationResult, string format);

        /// <summary>
        /// Downloads an asset
        /// </summary>
        Task<Stream> GetAsset(IGeometryBackendContext context, string href);

        /// <summary>
        /// Uploads the sdTF stream of each parameter that has one and no asset id yet; gives the parameters with the asset ids set.
        /// </summary>
        Task<IEnumerable<IParameterData>> UploadSdtfAsset(IGeometryBackendContext context, IEnumerable<IParameterData> parameters);

        /// <summary>
        /// Makes the given values the model's default values (needs the owner scope).
        /// </summary>
        Task SaveParameterDefaultValues(IGeometryBackendContext context, IEnumerable<IParameterData> parameters);

        /// <summary>
        /// Throws <see cref="GeometryBackendSdParameterValidationError"/> if a value is invalid.
        /// </summary>
        Task ValidateParameterValues(IGeometryBackendContext context, IEnumerable<IParameterData> parameters);

        /// <summary>
        /// Opens a new session for the context's model; gives its model data.
        /// </summary>
        Task<GeometryBackendResultDto> RefreshSession(IGeometryBackendContext context);

        /// <summary>
        /// Closes the context's session.
        /// </summary>
        Task CloseSessionContext(IGeometryBackendContext context);

        /// <summary>
        /// The session id in the given model data, or null
        /// </summary>
        string GetSessionId(GeometryBackendResultDto modelData);

        /// <summary>
        /// The platform token scopes for geometry backend token scopes
        /// </summary>
        IEnumerable<ModelTokenScopeEnum> ConvertScopes(IEnumerable<TokenScopeEnum> scopes);
    }
}
