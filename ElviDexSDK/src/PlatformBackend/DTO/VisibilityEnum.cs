using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// Who may see a model or saved state; ordered from the narrowest to the widest.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum VisibilityEnum
    {
        [EnumMember(Value = "private")] PRIVATE,
        [EnumMember(Value = "organization")] ORGANIZATION,
        [EnumMember(Value = "public")] PUBLIC
    }
}
