/*
 * Extends the export definition with per-computation state: version, delay, message, filename,
 * content entries and results. Delay and both status fields are nullable, so a reply that omits
 * them stays distinguishable from one that sends zero or a default status.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendExportDto : GeometryBackendExportDefinitionDto
    {
        [JsonProperty("version")] public string Version { get; set; }
        [JsonProperty("delay")] public int? Delay { get; set; }
        [JsonProperty("content")] public List<GeometryBackendExportContentDto> Content { get; set; }
        [JsonProperty("msg")] public string Msg { get; set; }
        [JsonProperty("filename")] public string Filename { get; set; }
        [JsonProperty("result")] public List<GeometryBackendExportResultDto> Result { get; set; }
        [JsonProperty("status_computation")] public ModelComputationStatusEnum? StatusComputation { get; set; }
        [JsonProperty("status_collect")] public ModelComputationStatusEnum? StatusCollect { get; set; }
    }
}
