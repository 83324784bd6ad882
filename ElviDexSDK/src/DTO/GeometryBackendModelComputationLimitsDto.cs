/*
 * Maps three integer limits from the max_comp_time, max_output_size and max_export_size keys;
 * absent ones read as zero.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationLimitsDto
    {
        [JsonProperty("max_comp_time")] public int MaxCompTime { get; set; }
        [JsonProperty("max_output_size")] public int MaxOutputSize { get; set; }
        [JsonProperty("max_export_size")] public int MaxExportSize { get; set; }
    }
}
