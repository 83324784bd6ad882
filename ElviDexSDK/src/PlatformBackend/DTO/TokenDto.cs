using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// A geometry backend token issued by the platform
    /// </summary>
    public class TokenDto
    {
        [JsonProperty("access_token")] public string AccessToken { get; set; }
    }
}
