/*
 * Wraps the component groups under a components key; the computation stats type holds it as Model.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationModelDto
    {
        [JsonProperty("components")]public GeometryBackendModelComputationModelComponentsDto Components { get; set; }
    }
}
