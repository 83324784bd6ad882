using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Data of the command "PrepareModel"
    /// </summary>
    public class PrepareModelCommandDto
    {
        [JsonProperty("model")] public CommandModelDto Model { get; set; }
    }
}
