using ElviDex.SDK.PlatformBackend.DTO;
using System.Net.Http;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// An error answer of the platform or of the sign-in service
    /// </summary>
    public class PlatformBackendError : System.Exception
    {
        public PlatformBackendError(string message) : base(message)
        {
        }

        public PlatformBackendError(ErrorResponseDto response, HttpResponseMessage httpResponseMessage)
            : base($"{(int)httpResponseMessage.StatusCode} {httpResponseMessage.ReasonPhrase}: {response?.Message}")
        {
        }
    }
}
