/*
 * Maps the public fields of a platform model from JSON by their snake_case names; ModelDto adds
 * the geometry backend fields.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The public properties of a platform model
    /// </summary>
    public class ModelPublicDto
    {
        /// <summary>
        /// Visibility stays a plain string here, unlike the VisibilityEnum saved states use.
        /// </summary>
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("slug")] public string Slug { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("visibility")] public string Visibility { get; set; }
    }
}
