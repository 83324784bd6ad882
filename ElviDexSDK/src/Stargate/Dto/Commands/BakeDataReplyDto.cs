using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Reply to the command "BakeData"
    /// </summary>
    public class BakeDataReplyDto
    {
        [JsonProperty("info")] public BakeDataInfoReplyDto Info { get; set; }
    }
}
