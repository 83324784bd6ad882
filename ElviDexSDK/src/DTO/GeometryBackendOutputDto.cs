/*
 * Extends GeometryBackendOutputDefinitionDto with per-computation state: version, delay, content
 * entries, a message, bbmin and bbmax double lists, and two nullable statuses. It parallels the
 * export record's shape but carries bbmin and bbmax where that record has filename and result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendOutputDto : GeometryBackendOutputDefinitionDto
    {
        [JsonProperty("version")] public string Version { get; set; }
        [JsonProperty("delay")] public int? Delay { get; set; }
        [JsonProperty("content")] public List<GeometryBackendOutputContentDto> Content { get; set; }
        [JsonProperty("bbmin")] public List<double> BoundingBoxMin { get; set; }
        [JsonProperty("bbmax")] public List<double> BoundingBoxMax { get; set; }
        [JsonProperty("msg")] public string Msg { get; set; }
        [JsonProperty("status_computation")] public ModelComputationStatusEnum? StatusComputation { get; set; }
        [JsonProperty("status_collect")] public ModelComputationStatusEnum? StatusCollect { get; set; }
    }
}
