using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// A scope of a geometry backend token
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TokenScopeEnum
    {
        [EnumMember(Value = "group.view")] GroupView,
        [EnumMember(Value = "group.export")] GroupExport,
        [EnumMember(Value = "group.owner")] GroupOwner
    }
}
