using System.Runtime.Serialization;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// Related objects a saved state query can embed in its results
    /// </summary>
    public enum SavedStateQueryEmbeddableFields
    {
        [EnumMember(Value = "owner")] Owner
    }
}
