using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// Geometry backend tokens issued by the platform
    /// </summary>
    public class TokenApi : PlatformApi
    {
        internal TokenApi(PlatformClient client) : base(client)
        {
        }

        /// <summary>
        /// A token for the model with the scopes; the platform refuses scopes the user lacks.
        /// </summary>
        public Task<ResponseDto<TokenDto>> Create(string modelId, IEnumerable<ModelTokenScopeEnum> scopes)
            => client.Request<ResponseDto<TokenDto>, object>("/api/tokens", RequestType.Post, new { model_id = modelId, scopes });
    }
}
