using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Reply to the command "PrepareModel"
    /// </summary>
    public class PrepareModelReplyDto
    {
        /// <summary>
        /// The parameters this client can get data for
        /// </summary>
        [JsonProperty("getParameterIds")] public List<string> GetParameterIds { get; set; }
        /// <summary>
        /// The outputs this client can bake
        /// </summary>
        [JsonProperty("bakeOutputIds")] public List<string> BakeOutputIds { get; set; }
    }
}
