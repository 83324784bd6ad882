/*
 * Converts between data trees and sdTF assets. When reading, each chunk node becomes a branch at a
 * path parsed from the node name, and each item is read by the value converter and wrapped with
 * its attributes when it has any. When writing, a fresh writer is resolved from the container and
 * fed a chunk per tree, a node per branch and an item per unwrapped goo; the writer is then
 * written to a stream and released. Node names come from StringifyIntArray, so ToPath reads them
 * back, for example "[0,1]" as {0;1}.
 */
using System.Collections.Generic;
using System.IO;
using ElviDex.Common.Attributes;
using ElviDex.Common.Container;
using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.SdDtf;
using ElviDex.Public.SdDtf.Builder;
using ElviDex.Public.SdDtf.Util;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace ElviDex.Public.Grasshopper.SdDtf
{
    /// <inheritdoc/>
    public class GhStructureToSdtfAssetConverterSingleton : IGhStructureToSdDtfAssetConverter
    {
        public IIocContainer Container { private get; set; }

        public ISdtfUtils SdtfUtils { private get; set; }

        public ISdDtfValueConverter ValueConverter { private get; set; }

        public IGhCasting GhCasting { private get; set; }

        /// <inheritdoc/>
        public IGhSdDtfChunkData ExtractChunkData(ISdDtfChunk chunk)
        {
            var structure = new GH_Structure<IGH_Goo>();
            for (int i = 0; i < chunk.Nodes.Count; i++)
            {
                // EnsurePath creates the branch if it is missing. Two nodes with the same name
                // therefore merge into one branch.
                var branch = structure.EnsurePath(ToPath(chunk.Nodes[i].Name, i));
                foreach (var item in chunk.Nodes[i].Items)
                {
                    var value = ValueConverter.ReadObject(item);
                    var attributes = ValueConverter.ConvertToSdObjectAttributes(item.Attributes).UserDictionary;
                    // The value is wrapped with its attributes only when it is non-null and the
                    // attributes are not empty; a null value gives a null item.
                    branch.Add(GH_Convert.ToGoo(value == null || attributes.Count == 0 ? value : new SdGhObjectAttributes(value, attributes)));
                }
            }
            return new GhSdDtfChunkData(structure, chunk.Name, ValueConverter.ConvertToSdObjectAttributes(chunk.Attributes).UserDictionary);
        }

        /// <summary>
        /// The path of a node name such as "[0,1]", else the path of the index
        /// </summary>
        private static GH_Path ToPath(string name, int index)
        {
            // Outer brackets are trimmed before splitting. "[0,1]" gives {0;1}, while an empty,
            // null or non-numeric name falls back to a path of the node's index, such as {2} for
            // the third node.
            var parts = (name ?? "").Trim('[', ']').Split(',');
            var indices = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i], out indices[i]))
                    return new GH_Path(index);
            }
            return new GH_Path(indices);
        }

        /// <inheritdoc/>
        public Stream CreateAssetFromChunkInputs(IEnumerable<IGhSdDtfChunkData> chunkInputArgs)
        {
            // A writer per asset, so that its buffers hold this asset's geometry alone.
            var writer = Container.Resolve<ISdDtfWriter>();
            // The finally releases the writer even when an item throws or the write fails.
            try
            {
                foreach (var chunkData in chunkInputArgs)
                {
                    // Null attributes stay null instead of becoming an empty attribute set.
                    var chunk = writer.AddChunk(chunkData.Name, chunkData.Attributes == null ? null : new SdObjectAttributes(chunkData.Attributes));
                    foreach (var path in chunkData.GH_Structure.Paths)
                    {
                        // Path indices {0;1} become the node name "[0,1]".
                        var node = writer.AddNode(chunk, SdtfUtils.StringifyIntArray(path.Indices), null);
                        foreach (var goo in chunkData.GH_Structure.get_Branch(path))
                        {
                            // Goo with a null value is skipped. The item gets the inner value,
                            // plus the attributes when the goo carries them.
                            if (GhCasting.UnwrapObjectFromGrasshopper(goo, out var value))
                                writer.AddItem(node, value, GhCasting.TryExtractHyperAttribute(goo, out var attributes) ? attributes : null);
                        }
                    }
                }
                return writer.Write();
            }
            finally
            {
                Container.DisposeAndRelease(writer);
            }
        }
    }
}
