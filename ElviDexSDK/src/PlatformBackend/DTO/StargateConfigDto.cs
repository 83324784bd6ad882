using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The Stargate service's endpoints by name
    /// </summary>
    public class StargateConfigDto
    {
        [JsonProperty("endpoint")] public Dictionary<string, string> Endpoint { get; set; }
    }
}
