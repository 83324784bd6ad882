namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// The root node of one data tree of an asset, named by the chunk or parameter id
    /// </summary>
    public interface ISdDtfChunk : ISdDtfNode
    {
    }
}
