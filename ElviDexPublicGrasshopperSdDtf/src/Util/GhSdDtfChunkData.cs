/*
 * Holds one data tree with its chunk name and attributes, serving both as input to asset creation
 * and as the result of chunk extraction. The constructor stores the references it is given, so
 * later changes to the tree or dictionary show through.
 */
using System.Collections.Generic;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace ElviDex.Public.Grasshopper.SdDtf.Util
{
    /// <inheritdoc/>
    public class GhSdDtfChunkData : IGhSdDtfChunkData
    {
        public GhSdDtfChunkData(GH_Structure<IGH_Goo> structure, string name, IDictionary<string, object> attributes)
        {
            GH_Structure = structure;
            Name = name;
            Attributes = attributes;
        }

        /// <inheritdoc/>
        public GH_Structure<IGH_Goo> GH_Structure { get; }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public IDictionary<string, object> Attributes { get; }
    }
}
