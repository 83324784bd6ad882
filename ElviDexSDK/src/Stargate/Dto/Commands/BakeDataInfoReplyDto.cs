using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// The outcome of a bake
    /// </summary>
    public class BakeDataInfoReplyDto
    {
        /// <summary>
        /// The number of objects baked
        /// </summary>
        [JsonProperty("count")] public int Count { get; set; }
        [JsonProperty("result")] public BakeDataResultEnum Result { get; set; }
        [JsonProperty("message")] public string Message { get; set; }
    }
}
