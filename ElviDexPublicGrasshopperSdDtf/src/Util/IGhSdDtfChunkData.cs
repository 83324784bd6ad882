using System.Collections.Generic;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace ElviDex.Public.Grasshopper.SdDtf.Util
{
    /// <summary>
    /// A named data tree with the attributes of its chunk
    /// </summary>
    public interface IGhSdDtfChunkData
    {
        GH_Structure<IGH_Goo> GH_Structure { get; }
        /// <summary>
        /// The chunk name (chunk or parameter id)
        /// </summary>
        string Name { get; }
        /// <summary>
        /// The chunk's attributes, or null
        /// </summary>
        IDictionary<string, object> Attributes { get; }
    }
}
