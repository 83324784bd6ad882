using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// Addresses the platform gives: its web frontend and its sign-in service
    /// </summary>
    public class PlatformConfigDto
    {
        [JsonProperty("frontend_url")] public string FrontendUrl { get; set; }
        [JsonProperty("auth_url")] public string AuthUrl { get; set; }
    }
}
