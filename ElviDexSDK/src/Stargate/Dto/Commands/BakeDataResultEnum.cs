using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Whether a bake succeeded
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum BakeDataResultEnum
    {
        SUCCESS,
        FAILED
    }
}
