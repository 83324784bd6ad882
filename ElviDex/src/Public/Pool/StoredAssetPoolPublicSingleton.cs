namespace ElviDex.Public.Pool
{
    /// <inheritdoc/>
    public class StoredAssetPoolPublicSingleton : IStoredAssetPoolPublic
    {
    }
}
