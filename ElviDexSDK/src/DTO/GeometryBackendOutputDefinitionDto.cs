/*
 * Describes one model output as the service reports it, bound by Newtonsoft.Json attributes; the
 * output result type inherits these fields, so the same JSON names bind there too.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// Chunks lists the typed parts of an output; it is null when the service omits it.
    /// </summary>
    public class GeometryBackendOutputDefinitionDto
    {
        [JsonProperty("id")]public string Id { get; set; }
        [JsonProperty("uid")]public string Uid { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("material")] public string Material { get; set; }
        [JsonProperty("chunks")]public List<GeometryBackendOutputChunkDto> Chunks { get; set; }
        [JsonProperty("dependency")] public List<string> Dependency { get; set; }
        [JsonProperty("tooltip")] public string Tooltip { get; set; }
        /// <summary>
        /// Order is nullable, so a missing order stays null and is told apart from order zero,
        /// while Hidden is a plain bool and reads false when absent.
        /// </summary>
        [JsonProperty("order")] public int? Order { get; set; }
        [JsonProperty("displayname")] public string DisplayName { get; set; }
        [JsonProperty("hidden")] public bool Hidden { get; set; }
    }
}
