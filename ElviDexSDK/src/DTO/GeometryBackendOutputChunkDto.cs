/*
 * Maps an output chunk definition; a missing typeHint key leaves TypeHint at its enum's zero value
 * and a missing hidden key leaves Hidden false.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendOutputChunkDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("typeHint")] public OutputChunkTypehintEnum TypeHint { get; set; }
        [JsonProperty("tooltip")] public string Tooltip { get; set; }
        [JsonProperty("hidden")] public bool Hidden { get; set; }
        [JsonProperty("displayname")] public string DisplayName { get; set; }
    }
}
