using System.Collections.Generic;
using ElviDex.SDK.GeometryBackend;
using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Data of the command "BakeData"
    /// </summary>
    public class BakeDataCommandDto
    {
        [JsonProperty("model")] public CommandModelDto Model { get; set; }
        /// <summary>
        /// The parameter values to compute with
        /// </summary>
        [JsonProperty("parameters")] public List<ParameterData> Parameters { get; set; }
        [JsonProperty("output")] public CommandOutputDto Output { get; set; }
    }
}
