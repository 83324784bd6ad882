/*
 * Names how an export is delivered; StringEnumConverter with the EnumMember values writes the
 * strings "download" and "email" to JSON instead of numbers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The kind of an export
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ExportTypeEnum
    {
        [EnumMember(Value = "download")] Download,
        [EnumMember(Value = "email")] Email
    }
}
