using ElviDex.SDK.Authentication;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Threading.Tasks;

namespace ElviDex.SDK
{
    /// <summary>
    /// The SDK: sign-in, platform backend and geometry backend clients
    /// </summary>
    public interface IElviDexSDK
    {
        /// <summary>
        /// The sign-in
        /// </summary>
        IAuthenticationClient AuthenticationClient { get; }

        /// <summary>
        /// The platform backend client
        /// </summary>
        IPlatformClient PlatformClient { get; }

        /// <summary>
        /// The geometry backend client
        /// </summary>
        IGeometryBackendClient GeometryBackendClient { get; }

        /// <summary>
        /// The signed-in user, from the last <see cref="Login"/>; null before it
        /// </summary>
        Task<UserDto> LoggedInUser { get; }

        /// <summary>
        /// Signs in unless signed in already; <paramref name="force"/> signs in anew.
        /// </summary>
        Task Login(bool force);
    }
}
