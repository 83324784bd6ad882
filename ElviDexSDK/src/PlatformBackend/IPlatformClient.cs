using ElviDex.SDK.Authentication;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// Client of the ElviDex platform backend
    /// </summary>
    public interface IPlatformClient
    {
        /// <summary>
        /// The sign-in the platform requests are made with
        /// </summary>
        IAuthenticationClient AuthenticationClient { get; }

        /// <summary>
        /// Models
        /// </summary>
        ModelApi ModelApi { get; }

        /// <summary>
        /// Saved states
        /// </summary>
        SavedStateApi SavedStateApi { get; }

        /// <summary>
        /// Geometry backend tokens
        /// </summary>
        TokenApi TokenApi { get; }

        /// <summary>
        /// Users
        /// </summary>
        UserApi UserApi { get; }

        /// <summary>
        /// The Stargate configuration
        /// </summary>
        StargateApi StargateApi { get; }

        /// <summary>
        /// The address of the platform's web frontend
        /// </summary>
        string GetPlatformFrontendUrl();
    }
}
