using System;
using System.Collections.Generic;
using System.Linq;
using ElviDex.Public.Rhino.SdDtf.Factory;
using Rhino.FileIO;
using Rhino.Geometry;

namespace ElviDex.Public.SdDtf.Util
{
    /// <inheritdoc/>
    public class ChunkWrapper : IChunkWrapper
    {
        private const string Rhino3dmContentType = "model/vnd.3dm";

        /// <summary>
        /// The 3dm content of each buffer view, read once
        /// </summary>
        private readonly Dictionary<ISdDtfBufferView, File3dm> files = new Dictionary<ISdDtfBufferView, File3dm>();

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

        private static IEnumerable<ISdDtfDataItem> Items(ISdDtfNode node) => node.Items.Concat(node.Nodes.SelectMany(Items));

        /// <summary>
        /// Rhino geometry read from the item's 3dm buffer, or the plain value; null if it cannot be read
        /// </summary>
        private object ReadObject(ISdDtfDataItem item)
        {
            var view = item.Accessor?.BufferView;
            if (view == null)
                return ValueConverter.ConvertFromJson(item.TypeHint?.Name, item.Value);
            if (!files.TryGetValue(view, out var file))
            {
                var data = view.ContentType == Rhino3dmContentType ? view.Buffer.Data : null;
                files[view] = file = data == null ? null : File3dm.FromByteArray(data.Skip((int)view.ByteOffset).Take((int)view.ByteLength).ToArray());
            }
            var geometry = Guid.TryParse(item.Accessor.Id, out var id) ? file?.Objects.FindId(id)?.Geometry : null;
            return geometry is Point point && item.TypeHint?.Name == Rhino3dmSdDtfBufferView.Point3dTypeName ? point.Location : (object)geometry;
        }

        /// <inheritdoc/>
        public bool TryGetValues<T>(out IEnumerable<IHyperObject> values)
        {
            var objects = Items(Chunk).Select(i => new HyperObject(ReadObject(i), ValueConverter.ConvertToSdObjectAttributes(i.Attributes))).ToList();
            values = objects.Where(o => o.Object is T).ToList();
            return values.Count() == objects.Count;
        }
    }
}
