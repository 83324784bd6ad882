using System;
using System.Collections.Generic;
using ElviDex.Public.Gltf;

namespace ElviDex.Public.Grasshopper.SdDtf
{
    /// <summary>
    /// Builds one glTF asset of chunks; disposing it releases its chunk builders
    /// </summary>
    public interface ISdtfGltfAssetBuilder : IDisposable
    {
        /// <summary>
        /// Adds the object's node through the chunk builders; false if the builder made none
        /// </summary>
        bool AddChunk(object o, string name, IDictionary<string, object> attributes, bool gltfV1, bool applyZUpToYUpTransformInCaseGltfV2);
        /// <summary>
        /// The asset of one scene holding the chunks in the order added
        /// </summary>
        IGltfV1Asset CreateAsset();
        bool IsObjectSupported(object obj);
    }
}
