/*
 * Body that SavedStateApi.Create posts; Newtonsoft maps each property to its snake_case JSON name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The data of a saved state to create
    /// </summary>
    public class SavedStateCreateDto
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        /// <summary>
        /// Maps parameter ids to values, an asset id for sdTF parameters.
        /// </summary>
        [JsonProperty("parameters")] public Dictionary<string, string> Parameters { get; set; }
        [JsonProperty("model_id")] public string ModelId { get; set; }
        /// <summary>
        /// Sent as "private", "organization" or "public" by the enum's StringEnumConverter.
        /// </summary>
        [JsonProperty("visibility")] public VisibilityEnum Visibility { get; set; }
    }
}
