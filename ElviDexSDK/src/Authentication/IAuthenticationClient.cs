using System.Threading.Tasks;

namespace ElviDex.SDK.Authentication
{
    /// <summary>
    /// Signs the user in at the sign-in service the platform names.
    /// </summary>
    public interface IAuthenticationClient
    {
        /// <summary>
        /// Raised when the user has signed in anew
        /// </summary>
        event AuthStatusChangedEventHandler AuthenticationStatusChanged;

        /// <summary>
        /// The access token of the sign-in, null before it
        /// </summary>
        string AccessToken { get; }

        /// <summary>
        /// Signs in.
        /// </summary>
        Task Login();

        /// <summary>
        /// The user id (the "sub" claim) of the access token given, or of the current one
        /// </summary>
        string GetUserId(string accessToken = null);
    }
}
