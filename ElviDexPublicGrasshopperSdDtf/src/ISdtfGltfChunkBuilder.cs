using System;
using System.Collections.Generic;
using ElviDex.Public.Gltf;

namespace ElviDex.Public.Grasshopper.SdDtf
{
    /// <summary>
    /// Builds the scene node of an object (a chunk of the asset)
    /// </summary>
    public interface ISdtfGltfChunkBuilder : IDisposable
    {
        /// <summary>
        /// Of the builders that accept an object, the one with the highest priority is used
        /// </summary>
        int Priority { get; }
        IGltfV1Node CreateChunk(object obj, string name, IDictionary<string, object> attributes, bool gltfV1, bool applyZUpToYUpTransformInCaseGltfV2);
        bool IsObjectSupported(object obj);
    }
}
