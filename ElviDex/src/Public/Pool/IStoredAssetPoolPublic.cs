namespace ElviDex.Public.Pool
{
    /// <summary>
    /// The service of the stored asset pool; the plug-ins take it but call no member of it, so it has none
    /// </summary>
    public interface IStoredAssetPoolPublic
    {
    }
}
