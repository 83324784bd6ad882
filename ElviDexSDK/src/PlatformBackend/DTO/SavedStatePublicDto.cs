using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The public properties of a saved state: its name and parameter values (asset ids for sdTF parameters)
    /// </summary>
    public class SavedStatePublicDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("parameters")] public Dictionary<string, string> Parameters { get; set; }
    }
}
