using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Data of the command "GetData"
    /// </summary>
    public class GetDataCommandDto
    {
        [JsonProperty("model")] public CommandModelDto Model { get; set; }
        [JsonProperty("parameter")] public CommandParameterDto Parameter { get; set; }
    }
}
