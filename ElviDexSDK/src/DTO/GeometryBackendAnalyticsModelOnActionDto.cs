/*
 * Adds four integer sums, read from the sumApp, sumBackend, sumEmbedded and sumDesktop keys, to
 * every field inherited from the duration analytics record.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendAnalyticsModelOnActionDto : GeometryBackendAnalyticsModelOnDurationDto
    {
        [JsonProperty("sumApp")] public int SumApp { get; set; }
        [JsonProperty("sumBackend")] public int SumBackend { get; set; }
        [JsonProperty("sumEmbedded")] public int SumEmbedded { get; set; }
        [JsonProperty("sumDesktop")] public int SumDesktop { get; set; }
    }
}
