/*
 * Parses an sdTF JSON document into the component model in dependency order: type hints, buffers,
 * buffer views, accessors, attributes, items, nodes and then chunks. Each list is built from the
 * earlier ones, so index references resolve to objects. Every component comes from
 * ComponentFactory, which must be set first. Missing top-level arrays read as empty, and missing
 * or null index references read as null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ElviDex.Public.SdDtf.Factory;
using Newtonsoft.Json.Linq;

namespace ElviDex.Public.SdDtf.Reader
{
    /// <inheritdoc/>
    public class SdDtfReaderSingleton : ISdDtfReader
    {
        public ISdDtfComponentFactory ComponentFactory { private get; set; }

        /// <summary>
        /// A missing key or a value that is not an array gives an empty sequence.
        /// </summary>
        private static IEnumerable<JToken> Array(JToken json, string key) => json[key] as JArray ?? new JArray();

        /// <summary>
        /// The index token is cast to int, and an index outside the list throws.
        /// </summary>
        private static T At<T>(IList<T> list, JToken index) => index == null || index.Type == JTokenType.Null ? default(T) : list[(int)index];

        /// <inheritdoc/>
        public ISdDtfAsset Read(Stream stream)
        {
            JObject json;
            // Disposing the reader also closes the given stream.
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                json = JObject.Parse(reader.ReadToEnd());

            var typeHints = Array(json, "typeHints").Select(t => ComponentFactory.CreateTypeHint((string)t["name"])).ToList();
            var buffers = Array(json, "buffers").Select(b =>
            {
                var uri = (string)b["uri"];
                // Only data URIs are decoded, reading the text after the first comma as base64. An
                // external URI is kept and its buffer gets no data.
                var embedded = uri != null && uri.StartsWith("data:");
                var buffer = ComponentFactory.CreateBuffer(embedded ? null : uri);
                if (embedded)
                    buffer.Data = Convert.FromBase64String(uri.Substring(uri.IndexOf(',') + 1));
                return buffer;
            }).ToList();
            // A missing byteOffset becomes 0, but byteLength has no default.
            var bufferViews = Array(json, "bufferViews").Select(v => ComponentFactory.CreateBufferView(At(buffers, v["buffer"]),
                (long?)v["byteOffset"] ?? 0, (long)v["byteLength"], (string)v["contentType"], (string)v["contentEncoding"], (string)v["name"])).ToList();
            var accessors = Array(json, "accessors").Select(a => ComponentFactory.CreateAccessor(At(bufferViews, a["bufferView"]), (string)a["id"])).ToList();
            // Attributes are read before items so that items can refer to them.
            var attributes = Array(json, "attributes").Select(a => ReadAttributes((JObject)a, typeHints, accessors)).ToList();
            var items = Array(json, "items").Select(i => ReadItem(i, typeHints, accessors, At(attributes, i["attributes"]))).ToList();

            // Nodes may refer to nodes further down the list, so all are made before they are filled.
            var nodeJsons = Array(json, "nodes").ToList();
            // Every node is created before any is filled, so for example node 0 may list node 3 as
            // a child.
            var nodes = nodeJsons.Select(n => ComponentFactory.CreateNode((string)n["name"], At(attributes, n["attributes"]))).ToList();
            for (int i = 0; i < nodes.Count; i++)
                Fill(nodes[i], nodeJsons[i], typeHints, nodes, items);

            var asset = ComponentFactory.CreateAsset();
            foreach (var c in Array(json, "chunks"))
            {
                // Chunks are not in the node list, so no node can refer to a chunk.
                var chunk = ComponentFactory.CreateChunk((string)c["name"], At(attributes, c["attributes"]));
                Fill(chunk, c, typeHints, nodes, items);
                asset.Chunks.Add(chunk);
            }
            return asset;
        }

        private ISdDtfDataItem ReadItem(JToken item, IList<ISdDtfTypeHint> typeHints, IList<ISdDtfAccessor> accessors, ISdDtfAttributes attributes)
        {
            var typeHint = At(typeHints, item["typeHint"]);
            // An item with an accessor key ignores any value it also has.
            if (item["accessor"] != null)
                return ComponentFactory.CreateDataItem(At(accessors, item["accessor"]), typeHint, attributes);
            var value = item["value"];
            // Plain JSON values are unwrapped to their .NET value, while JSON objects and arrays
            // stay as JTokens.
            return ComponentFactory.CreateValueDataItem(value is JValue plain ? plain.Value : value, typeHint, attributes);
        }

        private ISdDtfAttributes ReadAttributes(JObject json, IList<ISdDtfTypeHint> typeHints, IList<ISdDtfAccessor> accessors)
        {
            var attributes = ComponentFactory.CreateAttributes();
            foreach (var entry in json)
                attributes.Entries[entry.Key] = ReadItem(entry.Value, typeHints, accessors, null);
            return attributes;
        }

        private static void Fill(ISdDtfNode node, JToken json, IList<ISdDtfTypeHint> typeHints, IList<ISdDtfNode> nodes, IList<ISdDtfDataItem> items)
        {
            // Nodes share one list, so a node referenced by two parents is the same object in
            // both.
            node.TypeHint = At(typeHints, json["typeHint"]);
            foreach (var n in Array(json, "nodes"))
                node.Nodes.Add(nodes[(int)n]);
            foreach (var i in Array(json, "items"))
                node.Items.Add(items[(int)i]);
        }
    }
}
