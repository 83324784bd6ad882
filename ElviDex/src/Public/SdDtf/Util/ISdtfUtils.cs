using System.Collections.Generic;
using System.IO;

namespace ElviDex.Public.SdDtf.Util
{
    /// <summary>
    /// Helpers for sdTF assets
    /// </summary>
    public interface ISdtfUtils
    {
        /// <summary>
        /// The node name of a branch path, e.g. "[0,1]"
        /// </summary>
        string StringifyIntArray(int[] indices);
        /// <summary>
        /// Reads the sdTF assets and wraps each of their chunks
        /// </summary>
        IEnumerable<IChunkWrapper> CreateChunkWrappers(IEnumerable<Stream> streams);
    }
}
