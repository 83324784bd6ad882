using System.Runtime.Serialization;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The sort direction
    /// </summary>
    public enum SortOrder
    {
        [EnumMember(Value = "asc")] Asc,
        [EnumMember(Value = "desc")] Desc
    }
}
