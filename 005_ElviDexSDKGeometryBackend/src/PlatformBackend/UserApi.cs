using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The platform's users
    /// </summary>
    public class UserApi
    {
        private readonly PlatformClient client;

        internal UserApi(PlatformClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// The user of the id, with its organisation
        /// </summary>
        public Task<ResponseDto<UserDto>> Get(string id)
            => client.Request<ResponseDto<UserDto>, object>($"/api/users/{id}", RequestType.Get, null);
    }
}
