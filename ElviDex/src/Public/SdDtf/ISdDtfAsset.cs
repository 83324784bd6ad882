using System.Collections.Generic;

namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// An sdTF asset: its chunks, each the root of a data tree
    /// </summary>
    public interface ISdDtfAsset
    {
        IList<ISdDtfChunk> Chunks { get; }
    }
}
