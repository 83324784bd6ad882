/*
 * Parameter types of a model, written to JSON as the EnumMember strings by StringEnumConverter, so
 * renaming a member leaves its JSON unchanged but changing a Value string does not.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The type of a model parameter
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ParameterTypeEnum
    {
        [EnumMember(Value = "float")] Float,
        [EnumMember(Value = "int")] Int,
        [EnumMember(Value = "even")] Even,
        [EnumMember(Value = "odd")] Odd,
        [EnumMember(Value = "string")] String,
        [EnumMember(Value = "stringlist")] StringList,
        [EnumMember(Value = "color")] Color,
        /// <summary>
        /// Boolean is "bool" in JSON, matching OutputChunkTypehintEnum.
        /// </summary>
        [EnumMember(Value = "bool")] Boolean,
        [EnumMember(Value = "file")] File,
        [EnumMember(Value = "mesh")] Mesh,
        [EnumMember(Value = "curve")] Curve,
        [EnumMember(Value = "point")] Point,
        [EnumMember(Value = "surface")] Surface,
        [EnumMember(Value = "brep")] Brep,
        [EnumMember(Value = "pool")] Pool,
        [EnumMember(Value = "button")] Button
    }
}
