using System.Collections.Generic;

namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// A node of an sdTF data tree (a branch, named by its path), with its child nodes and items
    /// </summary>
    public interface ISdDtfNode
    {
        string Name { get; }
        /// <summary>
        /// The type hint that a read asset gives the node (the writer writes the one shared by all items below it), or null
        /// </summary>
        ISdDtfTypeHint TypeHint { get; set; }
        ISdDtfAttributes Attributes { get; }
        IList<ISdDtfNode> Nodes { get; }
        IList<ISdDtfDataItem> Items { get; }
    }
}
