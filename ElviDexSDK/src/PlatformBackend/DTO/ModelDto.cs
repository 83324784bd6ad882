using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// A platform model with its geometry backend model id and address
    /// </summary>
    public class ModelDto : ModelPublicDto
    {
        [JsonProperty("geometry_backend_id")] public string GeometryBackendId { get; set; }
        [JsonProperty("geometry_backend_url")] public string GeometryBackendUrl { get; set; }
        [JsonProperty("created_at")] public string CreatedAt { get; set; }
        [JsonProperty("updated_at")] public string UpdatedAt { get; set; }
    }
}
