/*
 * Adds a double Time, read from key time, to the identity fields of the computing-component type
 * it inherits.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationComponentComputedDto : GeometryBackendModelComputationComponentComputingDto
    {
        [JsonProperty("time")] public double Time { get; set; }
    }
}
