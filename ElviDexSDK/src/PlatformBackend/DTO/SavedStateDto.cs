/*
 * A stored saved state as the platform returns it, adding the model and time stamps to the public
 * fields.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// A saved state with its model
    /// </summary>
    public class SavedStateDto : SavedStatePublicDto
    {
        [JsonProperty("model_id")] public string ModelId { get; set; }
        [JsonProperty("model")] public ModelDto Model { get; set; }
        [JsonProperty("visibility")] public VisibilityEnum Visibility { get; set; }
        /// <summary>
        /// Kept as ISO 8601 strings; DateExtensions.ToDateTime turns them into UTC values, or null
        /// when empty.
        /// </summary>
        [JsonProperty("created_at")] public string CreatedAt { get; set; }
        [JsonProperty("updated_at")] public string UpdatedAt { get; set; }
    }
}
