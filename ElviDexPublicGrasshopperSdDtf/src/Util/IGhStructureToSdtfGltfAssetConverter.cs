using System.Collections.Generic;
using ElviDex.Public.Gltf;

namespace ElviDex.Public.Grasshopper.SdDtf.Util
{
    /// <summary>
    /// Converts named data trees into one glTF asset
    /// </summary>
    public interface IGhStructureToSdtfGltfAssetConverter
    {
        /// <summary>
        /// One scene with a node per tree, per branch and per item
        /// </summary>
        IGltfV1Asset CreateAssetFromChunkInputs(IEnumerable<IGhSdDtfChunkData> chunkInputArgs);
    }
}
