using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// A scope of a model token issued by the platform
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ModelTokenScopeEnum
    {
        [EnumMember(Value = "group.view")] GroupView,
        [EnumMember(Value = "group.export")] GroupExport,
        [EnumMember(Value = "group.owner")] GroupOwner
    }
}
