/*
 * Gathers glTF nodes, one per added chunk, into an asset with a single scene. On the first
 * AddChunk it resolves all chunk builders from the container and caches them, then picks the
 * highest-priority builder that supports the object. Chunks are kept in the order they were added.
 * Container must be set before the first AddChunk and GltfV1ComponentFactory before CreateAsset;
 * Dispose releases the cached builders if they were resolved.
 */
using ElviDex.Common.Container;
using ElviDex.Public.Gltf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElviDex.Public.Grasshopper.SdDtf
{
    public class SdtfGltfAssetBuilder : ISdtfGltfAssetBuilder
    {
        public SdtfGltfAssetBuilder()
        {
            Chunks = new List<IGltfV1Node>();
        }

        #region ISdtfGltfAssetBuilder

        public IIocContainer Container { private get; set; }

        public IGltfV1ComponentFactory GltfV1ComponentFactory { private get; set; }

        #endregion

        #region ISdtfUtils

        /// <summary>
        /// Stays null until the first AddChunk; after that the same resolved set is reused for
        /// every chunk.
        /// </summary>
        private IEnumerable<ISdtfGltfChunkBuilder> ChunkBuilders { get; set; }

        private IList<ElviDex.Public.Gltf.IGltfV1Node> Chunks { get; set; }

        private IEnumerable<ISdtfGltfChunkBuilder> InstantiateChunkBuilders()
        {
            ChunkBuilders = Container.ResolveAll<ISdtfGltfChunkBuilder>();
            return ChunkBuilders;
        }


        public bool AddChunk(object o, string name, IDictionary<string, object> attributes, bool gltfV1, bool applyZUpToYUpTransformInCaseGltfV2)
        {
            if (ChunkBuilders == null)
                InstantiateChunkBuilders();

            // With two supporting builders of priorities 0 and 5, the one with 5 is chosen;
            // OrderByDescending is stable, so on a tie the earlier one in resolve order wins.
            ISdtfGltfChunkBuilder builder = ChunkBuilders.Where(b => b.IsObjectSupported(o))
                                                         .OrderByDescending(b => b.Priority)
                                                         .FirstOrDefault();
            // Having no supporting builder throws, while a supporting builder that returns null
            // only yields false.
            if (builder == null)
                throw new ArgumentException("Unsupported chunk type");

            var chunk = builder.CreateChunk(o, name, attributes, gltfV1, applyZUpToYUpTransformInCaseGltfV2);
            if (chunk == null)
                return false;

            Chunks.Add(chunk);
            return true;
        }

        public IGltfV1Asset CreateAsset()
        {
            var sceneName = "ElviDexScene";

            // The scene receives every chunk added so far, so calling CreateAsset twice repeats
            // earlier chunks.
            var scene = GltfV1ComponentFactory.GltfV1Scene(Chunks, sceneName);

            var scenes = new List<IGltfV1Scene>();
            scenes.Add(scene);

            return GltfV1ComponentFactory.GltfV1Asset(scenes);
        }

        public void Dispose()
        {
            // Skipped when AddChunk was never called, since no builders were resolved.
            if (ChunkBuilders != null)
                Container.DisposeAndReleaseAll(ChunkBuilders);
        }

        public bool IsObjectSupported(object obj)
        {
            // Accepts any object; the real type check happens per chunk builder inside AddChunk.
            return true;
        }

        #endregion
    }
}
