using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The platform's users
    /// </summary>
    public class UserApi : PlatformApi
    {
        internal UserApi(PlatformClient client) : base(client)
        {
        }

        /// <summary>
        /// The user of the id, with its organisation
        /// </summary>
        public Task<ResponseDto<UserDto>> Get(string id)
            => client.Request<ResponseDto<UserDto>, object>($"/api/users/{id}", RequestType.Get, null);
    }
}
