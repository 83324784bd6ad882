/*
 * Identifies one component by instance, component, name and nick_name strings; the computed
 * variant derives from it and adds only a time.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationComponentComputingDto
    {
        [JsonProperty("instance")] public string Instance { get; set; }
        [JsonProperty("component")] public string Component { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("nick_name")] public string NickName { get; set; }
    }
}
