/*
 * Groups component records by state into four lists: computed entries carry a time, computing
 * entries only identity, and warning and error entries their message lists; each list stays null
 * if absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationModelComponentsDto
    {
        [JsonProperty("computed")] public List<GeometryBackendModelComputationComponentComputedDto> Computed { get; set; }
        [JsonProperty("computing")] public List<GeometryBackendModelComputationComponentComputingDto> Computing { get; set; }
        [JsonProperty("warnings")] public List<GeometryBackendModelComputationComponentWarningDto> Warnings { get; set; }
        [JsonProperty("errors")] public List<GeometryBackendModelComputationComponentErrorDto> Errors { get; set; }
    }
}
