/*
 * Supplies geometry backend access tokens by asking the platform token API for the model id fixed
 * at construction. CreateToken does not use its subject argument, so every token it returns is for
 * that stored platform model id. The geometry backend client converts the requested scopes first.
 */
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// An geometry backend client token generator using the ElviDex platform api
    /// </summary>
    public class GeometryBackendTokenGeneratorPlatform : IGeometryBackendTokenGenerator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="platformModelId"></param>
        /// <param name="platformClient"></param>
        /// <param name="geometryBackendClient"></param>
        public GeometryBackendTokenGeneratorPlatform(string platformModelId, IPlatformClient platformClient, IGeometryBackendClient geometryBackendClient)
        {
            PlatformModelId = platformModelId;
            PlatformClient = platformClient;
            GeometryBackendClient = geometryBackendClient;
        }

        /// <inheritdoc/>
        public async Task<string> CreateToken(string subject, IEnumerable<TokenScopeEnum> scopes)
        {
            var result = await PlatformClient.TokenApi.Create(
                PlatformModelId,
                GeometryBackendClient.ConvertScopes(scopes));

            // Only the access token is returned; the other fields of the platform result are
            // dropped.
            return result.Data.AccessToken;
        }

        private string PlatformModelId;
        private IPlatformClient PlatformClient;
        private IGeometryBackendClient GeometryBackendClient;
    }
}
