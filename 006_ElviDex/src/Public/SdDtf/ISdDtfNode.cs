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
        /// The type hint shared by all items below the node, or null
        /// </summary>
        ISdDtfTypeHint TypeHint { get; set; }
        ISdDtfAttributes Attributes { get; }
        IList<ISdDtfNode> Nodes { get; }
        IList<ISdDtfDataItem> Items { get; }
    }
}
