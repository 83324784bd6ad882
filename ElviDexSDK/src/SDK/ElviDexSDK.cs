/*
 * Holds the platform client and the geometry backend client, and keeps the sign-in as a task.
 * Login starts SignIn only when forced, when it has never run or when the last attempt faulted, so
 * callers that arrive while a sign-in is pending share that one task.
 */
using ElviDex.SDK.Authentication;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Threading.Tasks;

namespace ElviDex.SDK
{
    /// <inheritdoc/>
    public class ElviDexSDK : IElviDexSDK
    {
        public ElviDexSDK(string clientId, ISdkEnvironment sdkEnvironment)
        {
            PlatformClient = new PlatformClient(sdkEnvironment, clientId);
            GeometryBackendClient = new GeometryBackendClient();
        }

        /// <inheritdoc/>
        public IAuthenticationClient AuthenticationClient => PlatformClient.AuthenticationClient;

        /// <inheritdoc/>
        public IPlatformClient PlatformClient { get; }

        /// <inheritdoc/>
        public IGeometryBackendClient GeometryBackendClient { get; }

        /// <inheritdoc/>
        public Task<UserDto> LoggedInUser { get; private set; }

        /// <inheritdoc/>
        public Task Login(bool force)
        {
            // A task that is still running or has succeeded is returned as it is; only a faulted
            // one starts a new sign-in.
            if (force || LoggedInUser == null || LoggedInUser.IsFaulted)
            {
                LoggedInUser = SignIn(force);
            }

            return LoggedInUser;
        }

        private async Task<UserDto> SignIn(bool force)
        {
            // Without force, an existing access token is reused and only the user is fetched
            // again.
            if (force || AuthenticationClient.AccessToken == null)
            {
                await AuthenticationClient.Login();
            }

            // The user id comes from the sign-in, so this request runs only after the sign-in is
            // done.
            return (await PlatformClient.UserApi.Get(AuthenticationClient.GetUserId())).Data;
        }
    }
}
