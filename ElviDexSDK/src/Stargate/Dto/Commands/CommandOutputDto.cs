using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// The model output to bake
    /// </summary>
    public class CommandOutputDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("chunk")] public CommandChunkDto Chunk { get; set; }
    }
}
