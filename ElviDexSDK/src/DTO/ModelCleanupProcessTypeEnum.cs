/*
 * Kinds of model cleanup, written to and read from JSON as the lower-case EnumMember strings, not
 * as numbers or member names.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The kind of a model cleanup
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ModelCleanupProcessTypeEnum
    {
        [EnumMember(Value = "computations")] Computations,
        [EnumMember(Value = "exports")] Exports,
        [EnumMember(Value = "outputs")] Outputs
    }
}
