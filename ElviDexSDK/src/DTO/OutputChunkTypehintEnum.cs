/*
 * Type hints of output chunk data, mapped to and from JSON by their EnumMember strings through
 * StringEnumConverter, not by member names or numbers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The type of the data an output chunk holds
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OutputChunkTypehintEnum
    {
        [EnumMember(Value = "number")] Number,
        [EnumMember(Value = "string")] String,
        /// <summary>
        /// Boolean is written as "bool", the short form in the JSON, not as the member name.
        /// </summary>
        [EnumMember(Value = "bool")] Boolean,
        [EnumMember(Value = "color")] Color,
        [EnumMember(Value = "mesh")] Mesh,
        [EnumMember(Value = "curve")] Curve,
        [EnumMember(Value = "point")] Point,
        [EnumMember(Value = "surface")] Surface,
        [EnumMember(Value = "brep")] Brep,
        [EnumMember(Value = "data")] Data
    }
}
