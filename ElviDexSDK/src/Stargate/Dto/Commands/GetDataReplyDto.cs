using Newtonsoft.Json;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Reply to the command "GetData"
    /// </summary>
    public class GetDataReplyDto
    {
        /// <summary>
        /// The id of the uploaded sdTF asset
        /// </summary>
        [JsonProperty("assetId")] public string AssetId { get; set; }
    }
}
