/*
 * Builds a tree of chunks, nodes and items in memory and serialises it as one sdTF JSON document.
 * AddChunk, AddNode and AddItem grow the tree, converting attributes through ValueConverter and
 * picking item builders from DataItemBuilders. Write walks each chunk depth first and flattens
 * nodes, items, attributes, type hints, accessors, buffer views and buffers into top-level arrays
 * that refer to each other by index. A component reached from several parents is written once, and
 * Write keeps no state between calls, so the tree can be written again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ElviDex.Common.Attributes;
using ElviDex.Public.SdDtf.Factory;
using ElviDex.Public.SdDtf.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElviDex.Public.SdDtf.Builder
{
    /// <inheritdoc/>
    public class SdDtfWriter : ISdDtfWriter
    {
        /// <summary>
        /// Only chunks are held here; nodes and items are reached through their parents' lists when
        /// writing.
        /// </summary>
        private readonly List<ISdDtfChunk> chunks = new List<ISdDtfChunk>();

        /// <summary>
        /// Resolved with the writer, so that the buffers of its builders belong to this asset alone
        /// </summary>
        public IEnumerable<ISdDtfDataItemBuilder> DataItemBuilders { private get; set; }

        public ISdDtfComponentFactory ComponentFactory { private get; set; }

        public ISdDtfValueConverter ValueConverter { private get; set; }

        /// <inheritdoc/>
        public ISdDtfChunk AddChunk(string name, ISdObjectAttributes attributes)
        {
            var chunk = ComponentFactory.CreateChunk(name, ValueConverter.ConvertToSdDtfAttributes(attributes));
            chunks.Add(chunk);
            return chunk;
        }

        /// <inheritdoc/>
        public ISdDtfNode AddNode(ISdDtfNode parent, string name, ISdObjectAttributes attributes)
        {
            var node = ComponentFactory.CreateNode(name, ValueConverter.ConvertToSdDtfAttributes(attributes));
            // The node is attached at once, so it is written only if its parent is reachable from
            // a chunk.
            parent.Nodes.Add(node);
            return node;
        }

        /// <inheritdoc/>
        public ISdDtfDataItem AddItem(ISdDtfNode parent, object obj, ISdObjectAttributes attributes)
        {
            // Every builder is asked. Among those that support the object, the highest Priority
            // wins, and on a tie the stable ordering keeps the earlier one in DataItemBuilders.
            var builder = DataItemBuilders.Where(b => b.IsObjectSupported(obj)).OrderByDescending(b => b.Priority).FirstOrDefault();
            if (builder == null)
                throw new ArgumentException($"No sdTF item can be made of objects of type {obj?.GetType().Name}");
            var item = builder.CreateDataItem(obj, ValueConverter.ConvertToSdDtfAttributes(attributes));
            parent.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The type hint of the items below the node while they all share one, else none
        /// </summary>
        private static ISdDtfTypeHint CommonTypeHint(ISdDtfNode node)
        {
            // For example, items hinted "double" and "double" give "double", but "double" and
            // "string" give null. A node with no items below it also gives null.
            var hints = ChunkWrapper.Items(node).Select(i => i.TypeHint).ToList();
            return hints.Count > 0 && hints.All(h => h?.Name == hints[0]?.Name) ? hints[0] : null;
        }

        /// <summary>
        /// A JSON object of the properties whose value is not null
        /// </summary>
        private static JObject Json(params (string Key, object Value)[] properties)
        {
            // Null values are dropped, so optional properties such as accessor or attributes are
            // left out rather than written as null.
            return new JObject(properties.Where(p => p.Value != null).Select(p => new JProperty(p.Key, p.Value)));
        }

        /// <inheritdoc/>
        public Stream Write()
        {
            // Every array exists from the start, even when it stays empty, so IndexOf can cast it
            // without checks.
            var json = Json(("asset", Json(("version", "1.0"), ("generator", "ElviDex"))), ("chunks", new JArray()), ("nodes", new JArray()),
                ("items", new JArray()), ("attributes", new JArray()), ("typeHints", new JArray()), ("accessors", new JArray()),
                ("bufferViews", new JArray()), ("buffers", new JArray()));
            // Keys are components, compared by their default equality, and type hint names, so a
            // repeated reference reuses the first index.
            var indices = new Dictionary<object, int>();

            // The index of the component in the named list, which gets it (written by write) when it is new.
            int IndexOf(string list, object component, Func<JToken> write)
            {
                if (!indices.TryGetValue(component, out int index))
                {
                    var array = (JArray)json[list];
                    indices[component] = index = array.Count;
                    // The slot is reserved and indexed before write runs. Components written
                    // during this write get later indices, and a repeated reference met during
                    // that recursion finds the index instead of writing again.
                    array.Add(JValue.CreateNull());
                    array[index] = write();
                }
                return index;
            }
            // Hints are keyed by name, so two hint objects with the same name share one entry.
            int? TypeHint(ISdDtfTypeHint hint) => hint == null ? (int?)null : IndexOf("typeHints", hint.Name, () => Json(("name", hint.Name)));
            int? Attributes(ISdDtfAttributes attributes) => attributes == null ? (int?)null
                : IndexOf("attributes", attributes, () => new JObject(attributes.Entries.Select(e => new JProperty(e.Key, Item(e.Value)))));
            int? Accessor(ISdDtfAccessor accessor) => accessor == null ? (int?)null : IndexOf("accessors", accessor,
                () => Json(("bufferView", IndexOf("bufferViews", accessor.BufferView, () => BufferView(accessor.BufferView))), ("id", accessor.Id)));
            // Embedded data is written as a base64 data URI together with its length. Without
            // data, the buffer's own Uri is written and byteLength is omitted.
            JObject BufferView(ISdDtfBufferView view) => Json(("buffer", IndexOf("buffers", view.Buffer, () => Json(("byteLength", view.Buffer.Data?.Length),
                    ("uri", view.Buffer.Data == null ? view.Buffer.Uri : "data:application/octet-stream;base64," + Convert.ToBase64String(view.Buffer.Data))))),
                ("byteOffset", view.ByteOffset), ("byteLength", view.ByteLength), ("contentType", view.ContentType),
                ("contentEncoding", view.ContentEncoding), ("name", view.Name));
            JObject Item(ISdDtfDataItem item) => Json(("typeHint", TypeHint(item.TypeHint)), ("value", item.Value), ("accessor", Accessor(item.Accessor)),
                ("attributes", Attributes(item.Attributes)));
            // A plain node with no child nodes omits "nodes", while a chunk always writes it, even
            // empty; "items" is always written. The node's hint comes from CommonTypeHint, not
            // from node.TypeHint.
            JObject Node(ISdDtfNode node) => Json(("name", node.Name), ("typeHint", TypeHint(CommonTypeHint(node))), ("attributes", Attributes(node.Attributes)),
                ("nodes", node.Nodes.Count == 0 && !(node is ISdDtfChunk) ? null : new JArray(node.Nodes.Select(n => IndexOf("nodes", n, () => Node(n))))),
                ("items", new JArray(node.Items.Select(i => IndexOf("items", i, () => Item(i))))));

            // Chunks go straight into "chunks" in the order they were added, never into "nodes".
            foreach (var chunk in chunks)
                ((JArray)json["chunks"]).Add(Node(chunk));
            // Compact JSON in UTF-8 without a byte order mark; the returned stream is positioned
            // at its start.
            return new MemoryStream(new UTF8Encoding(false).GetBytes(json.ToString(Formatting.None)));
        }
    }
}
