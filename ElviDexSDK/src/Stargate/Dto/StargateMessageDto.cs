using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElviDex.SDK.Stargate.Dto
{
    /// <summary>
    /// One message between a client and Stargate: "register" (data: the client's info), "registered" (data: its id),
    /// "command" (id, type, data) and "reply" (the command's id, data or error).
    /// </summary>
    internal class StargateMessageDto
    {
        [JsonProperty("kind")] public string Kind { get; set; }
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)] public string Id { get; set; }
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)] public string Type { get; set; }
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)] public JToken Data { get; set; }
        [JsonProperty("error", NullValueHandling = NullValueHandling.Ignore)] public string Error { get; set; }
    }
}
