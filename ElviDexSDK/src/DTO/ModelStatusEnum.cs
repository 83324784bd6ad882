using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The state of a model on the geometry backend
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ModelStatusEnum
    {
        [EnumMember(Value = "confirmed")] Confirmed,
        [EnumMember(Value = "pending")] Pending,
        [EnumMember(Value = "denied")] Denied
    }
}
