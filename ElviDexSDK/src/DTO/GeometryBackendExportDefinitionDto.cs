/*
 * Describes an export definition and serves as the base of the full export record. An absent order
 * key leaves Order null rather than zero, while absent hidden and type keys leave false and the
 * enum's zero value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendExportDefinitionDto
    {
        [JsonProperty("id")]public string Id { get; set; }
        [JsonProperty("uid")]public string Uid { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("type")]public ExportTypeEnum Type { get; set; }
        [JsonProperty("dependency")] public List<string> Dependency { get; set; }
        [JsonProperty("tooltip")] public string Tooltip { get; set; }
        [JsonProperty("order")] public int? Order { get; set; }
        [JsonProperty("displayname")] public string DisplayName { get; set; }
        [JsonProperty("hidden")] public bool Hidden { get; set; }
    }
}
