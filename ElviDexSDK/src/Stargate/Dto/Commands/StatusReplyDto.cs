using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Reply to the command "Status"
    /// </summary>
    public class StatusReplyDto
    {
        /// <summary>
        /// This client's state
        /// </summary>
        [JsonProperty("status")] public string Status { get; set; }
    }
}
