/*
 * States of a computation, which Json.NET's StringEnumConverter maps to and from the lower-case
 * EnumMember strings, for example "timeout" to Timeout.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The state of a computation
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ModelComputationStatusEnum
    {
        [EnumMember(Value = "success")] Success,
        [EnumMember(Value = "error")] Error,
        [EnumMember(Value = "timeout")] Timeout,
        [EnumMember(Value = "pending")] Pending
    }
}
