using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto
{
    /// <summary>
    /// The registration of a Stargate client
    /// </summary>
    public class RegisterReplyDto
    {
        /// <summary>
        /// The client id that Stargate gave
        /// </summary>
        [JsonProperty("id")] public string Id { get; set; }
    }
}
