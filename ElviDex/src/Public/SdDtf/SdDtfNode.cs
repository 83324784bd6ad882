/*
 * A tree node with a fixed name and attributes and mutable lists of child nodes and items. The
 * lists are filled after construction by the writer's AddNode and AddItem or by the reader.
 * TypeHint is set by the reader, and the writer ignores it.
 */
using System.Collections.Generic;

namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfNode : ISdDtfNode
    {
        public SdDtfNode(string name, ISdDtfAttributes attributes)
        {
            Name = name;
            Attributes = attributes;
        }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public ISdDtfTypeHint TypeHint { get; set; }

        /// <inheritdoc/>
        public ISdDtfAttributes Attributes { get; }

        /// <inheritdoc/>
        public IList<ISdDtfNode> Nodes { get; } = new List<ISdDtfNode>();

        /// <inheritdoc/>
        public IList<ISdDtfDataItem> Items { get; } = new List<ISdDtfDataItem>();
    }
}
