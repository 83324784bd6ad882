using System.Collections.Generic;

namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfAsset : ISdDtfAsset
    {
        /// <inheritdoc/>
        public IList<ISdDtfChunk> Chunks { get; } = new List<ISdDtfChunk>();
    }
}
