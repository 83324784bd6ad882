using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The error body of the platform and of the sign-in service
    /// </summary>
    public class ErrorResponseDto
    {
        [JsonProperty("message")] public string Message { get; set; }
    }
}
