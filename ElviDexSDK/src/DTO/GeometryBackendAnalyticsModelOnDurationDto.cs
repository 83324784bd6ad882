/*
 * Holds six integer aggregates read from JSON; Average is filled from the key avg rather than
 * average, and any missing key leaves its value at zero.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendAnalyticsModelOnDurationDto
    {
        [JsonProperty("count")] public int Count { get; set; }
        [JsonProperty("billableCount")] public int BillableCount { get; set; }
        [JsonProperty("min")] public int Min { get; set; }
        [JsonProperty("max")] public int Max { get; set; }
        [JsonProperty("avg")] public int Average { get; set; }
        [JsonProperty("sum")] public int Sum { get; set; }
    }
}
