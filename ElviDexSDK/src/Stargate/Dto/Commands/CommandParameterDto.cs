using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// The model parameter a command is about
    /// </summary>
    public class CommandParameterDto
    {
        [JsonProperty("id")] public string Id { get; set; }
    }
}
