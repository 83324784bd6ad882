/*
 * Presents a read chunk as its id, its display name and the converted objects of every item below
 * it. TryGetValues reads each item through ValueConverter and then keeps those whose object is a
 * T.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElviDex.Public.SdDtf.Util
{
    /// <inheritdoc/>
    public class ChunkWrapper : IChunkWrapper
    {
        public ChunkWrapper(ISdDtfChunk chunk, ISdDtfValueConverter valueConverter)
        {
            Chunk = chunk;
            ValueConverter = valueConverter;
        }

        private ISdDtfValueConverter ValueConverter { get; }

        /// <inheritdoc/>
        public string Id => Chunk.Name;

        /// <inheritdoc/>
        public string Name => Chunk.Attributes?.Entries.TryGetValue("name", out var name) == true && name.Value is string text ? text : Chunk.Name;

        /// <inheritdoc/>
        public ISdDtfChunk Chunk { get; }

        /// <summary>
        /// The items of the node and of the nodes below it, in tree order
        /// </summary>
        internal static IEnumerable<ISdDtfDataItem> Items(ISdDtfNode node) => node.Items.Concat(node.Nodes.SelectMany(Items));

        /// <inheritdoc/>
        public bool TryGetValues<T>(out IEnumerable<IHyperObject> values)
        {
            // Every item is converted, even when only some match. An item that cannot be read
            // gives a null Object, which is never a T, so the call returns false. For example, 3
            // items of which 2 are T give those 2 and false.
            var objects = Items(Chunk).Select(i => new HyperObject(ValueConverter.ReadObject(i), ValueConverter.ConvertToSdObjectAttributes(i.Attributes))).ToList();
            values = objects.Where(o => o.Object is T).ToList();
            return values.Count() == objects.Count;
        }
    }
}
