using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// The model a command is about
    /// </summary>
    public class CommandModelDto
    {
        /// <summary>
        /// The platform model id
        /// </summary>
        [JsonProperty("id")] public string Id { get; set; }
    }
}
