using System.Runtime.Serialization;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The field to sort by
    /// </summary>
    public enum SorterType
    {
        [EnumMember(Value = "created_at")] Created
    }
}
