/*
 * Maps a cleanup record; Total and Deleted are nullable, so absent counts stay null, and the
 * enqueue timestamp remains a raw string.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelCleanupDto
    {
        [JsonProperty("type")] public ModelCleanupProcessTypeEnum Type { get; set; }
        [JsonProperty("timestamp_enqueued")] public string TimestampEnqueued { get; set; }
        [JsonProperty("total")] public int? Total { get; set; }
        [JsonProperty("deleted")] public int? Deleted { get; set; }
    }
}
