namespace ElviDex.Public.Pool
{
    /// <summary>
    /// The pool of stored assets; the plug-ins take it as a service and call no member of it
    /// </summary>
    public interface IStoredAssetPoolPublic
    {
    }
}
