using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The fields a saved state query can filter on
    /// </summary>
    public class SavedStateQuery
    {
        [JsonProperty("model_id")] public string ModelId { get; set; }
        [JsonProperty("visibility")] public string Visibility { get; set; }
        [JsonProperty("owner_id")] public string OwnerId { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
    }
}
