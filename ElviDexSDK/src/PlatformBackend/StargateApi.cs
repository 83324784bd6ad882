using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The platform's Stargate configuration
    /// </summary>
    public class StargateApi : PlatformApi
    {
        internal StargateApi(PlatformClient client) : base(client)
        {
        }

        /// <summary>
        /// The Stargate endpoints
        /// </summary>
        public Task<StargateConfigDto> GetConfig()
            => client.Request<StargateConfigDto, object>("/api/stargate/config", RequestType.Get, null);
    }
}
