using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Reply to the command "GetSupportedData"
    /// </summary>
    public class GetSupportedDataReplyDto
    {
        /// <summary>
        /// The data types this client can bake
        /// </summary>
        [JsonProperty("bakeTypes")] public List<string> BakeTypes { get; set; }
        /// <summary>
        /// The data types this client can get
        /// </summary>
        [JsonProperty("getTypes")] public List<string> GetTypes { get; set; }
    }
}
