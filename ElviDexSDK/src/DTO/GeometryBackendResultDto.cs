using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The geometry backend's answer to a session, computation or upload request; members the request
    /// does not concern stay null.
    /// </summary>
    public class GeometryBackendResultDto
    {
        [JsonProperty("sessionId")] public string SessionId { get; set; }
        [JsonProperty("model")] public GeometryBackendModelDto Model { get; set; }
        [JsonProperty("parameters")] public Dictionary<string, GeometryBackendParameterDto> Parameters { get; set; }
        [JsonProperty("outputs")] public Dictionary<string, GeometryBackendOutputDto> Outputs { get; set; }
        [JsonProperty("asset")] public GeometryBackendAssetDto Asset { get; set; }
    }
}
