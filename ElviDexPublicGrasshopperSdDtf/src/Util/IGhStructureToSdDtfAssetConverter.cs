using System.Collections.Generic;
using System.IO;
using ElviDex.Public.SdDtf;

namespace ElviDex.Public.Grasshopper.SdDtf.Util
{
    /// <summary>
    /// Converts between named data trees and sdTF assets: a chunk per tree, a node per branch named by its path
    /// (e.g. "[0,1]"), an item per value with the attributes that the value's goo carries
    /// </summary>
    public interface IGhStructureToSdDtfAssetConverter
    {
        /// <summary>
        /// The data tree of the chunk, named by the chunk name: a branch per node (path from the node name, else the node's
        /// index), goo of each item's value, wrapped with its attributes when it has some (null for an unreadable item)
        /// </summary>
        IGhSdDtfChunkData ExtractChunkData(ISdDtfChunk chunk);
        /// <summary>
        /// The sdTF asset (JSON, UTF-8) of the trees; null items are left out; throws <see cref="System.ArgumentException"/>
        /// for a value that no sdTF item can hold
        /// </summary>
        Stream CreateAssetFromChunkInputs(IEnumerable<IGhSdDtfChunkData> chunkInputArgs);
    }
}
