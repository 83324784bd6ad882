/*
 * Tests the sdTF writer and reader: values and geometry with attributes are written to JSON,
 * checked field by field and read back through chunk wrappers. A writer is used in order:
 * AddChunk, then AddNode on the chunk, then AddItem on the node, then Write. Another test
 * registers an extra item builder to show that the highest-priority builder supporting an object
 * wins. A last test reads a hand-written asset, including a mesh buffer that cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Castle.MicroKernel.Registration;
using ElviDex.Common.Attributes;
using ElviDex.Common.Container;
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Material;
using ElviDex.Public.Rhino.SdDtf.Builder;
using ElviDex.Public.SdDtf;
using ElviDex.Public.SdDtf.Builder;
using ElviDex.Public.SdDtf.Util;
using ElviDex.Tests.Core;
using GrasshopperHost;
using Newtonsoft.Json.Linq;
using Rhino.Display;
using Rhino.Geometry;
using Xunit;

namespace ElviDex.Tests.SdDtf
{
    public class SdDtfTests
    {
        /// <summary>
        /// install lets a test add Windsor registrations to the container before anything is
        /// resolved.
        /// </summary>
        private static IIocContainer Create(Action<Castle.Windsor.IWindsorContainer> install = null) =>
            Initializer.InitializeContainer(typeof(SdDtfTests).Assembly, new List<string> { "ElviDex", "ElviDexPublicRhinoSdDtfBuilder" }, install, null, false);

        private static ISdObjectAttributes Attributes(params (string Key, object Value)[] entries) =>
            new SdObjectAttributes(entries.ToDictionary(e => e.Key, e => e.Value));

        /// <summary>
        /// Fails unless the stream holds exactly one chunk.
        /// </summary>
        private static IChunkWrapper ReadSingle(IIocContainer container, Stream stream) =>
            Assert.Single(container.Resolve<ISdtfUtils>().CreateChunkWrappers(new[] { stream }));

        [Fact]
        public void ValuesAndGeometryWithAttributesRoundTripThroughOneAsset()
        {
            var container = Create();
            // The material is checked after the round trip by colour, metalness and transparency.
            var material = container.Resolve<IRhMaterialFactory>().CreateFromRhinoDisplayMaterial(new DisplayMaterial { Diffuse = Color.FromArgb(10, 20, 30), Shine = 0.3, Transparency = 0.25 });
            // This set mixes plain strings, a colour, a double, a material and a key the library
            // does not use itself, so every attribute kind must survive.
            var meshAttributes = Attributes(("name", "Top"), ("nestedLayer", "Table::Top"), ("color", Color.FromArgb(255, 0, 0, 255)), ("plotWeight", 0.35), ("material", material), ("fireRating", "F90"));
            // Eight values of different types go into one node. Items with null attributes must
            // read back with an empty dictionary.
            var values = new (object Value, ISdObjectAttributes Attributes)[]
            {
                (2.5, Attributes(("name", "width"), ("legs", 4))), ("oak", null), (Color.FromArgb(64, 10, 20, 30), null), (true, null), (7, null),
                (new Point3d(1, 2, 3), Attributes(("name", "pivot"))), (Host.Quad(), meshAttributes), (new PolylineCurve(new Polyline { new Point3d(0, 0, 0), new Point3d(1, 1, 0) }), null)
            };
            var writer = container.Resolve<ISdDtfWriter>();
            var chunk = writer.AddChunk("chunk-1", Attributes(("name", "Table")));
            // StringifyIntArray of {0, 1} must give the node name "[0,1]", as the JSON check below
            // confirms.
            var node = writer.AddNode(chunk, container.Resolve<ISdtfUtils>().StringifyIntArray(new[] { 0, 1 }), null);
            foreach (var (value, attributes) in values)
                writer.AddItem(node, value, attributes);
            // The second node holds only a mesh, so unlike the mixed first node it gets a
            // node-level type hint.
            var meshNode = writer.AddNode(chunk, "[1]", null);
            writer.AddItem(meshNode, Host.Quad(), null);

            // The JSON checks cast the stream to MemoryStream. The position is reset before
            // reading because the reader needs the start of the stream.
            var stream = writer.Write();
            var json = JObject.Parse(Encoding.UTF8.GetString(((MemoryStream)stream).ToArray()));
            // There is one type hint per distinct kind. Int and double stay separate, and colour
            // is spelled "color".
            Assert.Equal(new HashSet<string> { "double", "string", "color", "boolean", "int", "material", "rhino.point3d", "rhino.mesh", "rhino.polylinecurve" },
                new HashSet<string>(json["typeHints"].Select(t => (string)t["name"])));
            Assert.Equal("[0,1]", (string)json["nodes"][0]["name"]);
            Assert.Null(json["nodes"][0]["typeHint"]);
            Assert.Equal("rhino.mesh", (string)json["typeHints"][(int)json["nodes"][1]["typeHint"]]["name"]);
            // Both meshes share a single 3dm buffer view, embedded as a base64 data URI in the
            // only buffer.
            var view = Assert.Single(json["bufferViews"]);
            Assert.Equal(("model/vnd.3dm", 0), ((string)view["contentType"], (int)view["buffer"]));
            Assert.StartsWith("data:application/octet-stream;base64,", (string)Assert.Single(json["buffers"])["uri"]);

            stream.Position = 0;
            var wrapper = ReadSingle(container, stream);
            Assert.Equal(("chunk-1", "Table"), (wrapper.Id, wrapper.Name));
            Assert.True(wrapper.TryGetValues<object>(out var read));
            var objects = read.ToList();
            // The read values also include the mesh from the second node, so the count is eight
            // plus one, in writing order.
            Assert.Equal(values.Length + 1, objects.Count);
            // Colours are compared by ARGB because Color equality also compares known-colour
            // state, not just the channels.
            Assert.Equal(new object[] { 2.5, "oak", Color.FromArgb(64, 10, 20, 30).ToArgb(), true, 7, new Point3d(1, 2, 3) },
                objects.Take(6).Select(o => o.Object is Color c ? c.ToArgb() : o.Object));
            Assert.Equal(new[] { 4, 4 }, objects.Where(o => o.Object is Mesh).Select(o => ((Mesh)o.Object).Vertices.Count));
            Assert.Equal(2, ((PolylineCurve)objects[7].Object).PointCount);
            // The int 4 must stay an int, not turn into a double.
            Assert.Equal(new Dictionary<string, object> { { "name", "width" }, { "legs", 4 } }, objects[0].Attributes.UserDictionary);
            Assert.Empty(objects[1].Attributes.UserDictionary);

            var back = objects[6].Attributes;
            Assert.Equal(meshAttributes.UserDictionary.Keys, back.UserDictionary.Keys);
            // FromArgb(255, 0, 0, 255) has the same ARGB as Color.Blue.
            Assert.True(back.TryGetValue("color", out Color color) && color.ToArgb() == Color.Blue.ToArgb());
            Assert.True(back.TryGetValue("plotWeight", out double weight) && weight == 0.35);
            Assert.True(back.TryGetValue("material", out IMaterial readMaterial));
            Assert.Equal((material.Color.ToArgb(), material.Metalness, material.Transparency), (readMaterial.Color.ToArgb(), readMaterial.Metalness, readMaterial.Transparency));
            Assert.Equal(("Top", "Table::Top", "F90"), (back.UserDictionary["name"], back.UserDictionary["nestedLayer"], back.UserDictionary["fireRating"]));

            // TryGetValues<Mesh> returns false because not every item is a mesh, but its out value
            // still holds the two mesh items.
            Assert.False(wrapper.TryGetValues<Mesh>(out var meshes));
            Assert.Equal(2, meshes.Count());
        }

        /// <summary>Makes upper-case items of strings at a priority the test gives.</summary>
        private class ShoutingBuilder : ISdDtfDataItemBuilder
        {
            /// <summary>
            /// The priority is static so each theory case can set it before the container creates
            /// the builder. Cases must set it first because it carries over between tests.
            /// </summary>
            public static int GivenPriority;
            public int Priority => GivenPriority;
            public ISdDtfDataItem CreateDataItem(object obj) => CreateDataItem(obj, null);
            /// <summary>
            /// The string cast only holds because IsObjectSupported admits strings alone.
            /// </summary>
            public ISdDtfDataItem CreateDataItem(object obj, ISdDtfAttributes attributes) => new SdDtfDataItem(((string)obj).ToUpperInvariant(), null, new SdDtfTypeHint("shout"), attributes);
            public bool IsObjectSupported(object obj) => obj is string;
        }

        [Theory]
        [InlineData(1, "OAK")]
        [InlineData(-1, "oak")]
        public void HighestPriorityBuilderThatSupportsTheObjectWinsAndUnsupportedObjectsAreRefused(int priority, string expected)
        {
            ShoutingBuilder.GivenPriority = priority;
            // The extra builder is registered next to the built-in ones, so it competes with the
            // built-in string builder.
            var container = Create(w => w.Register(Component.For<ISdDtfDataItemBuilder>().ImplementedBy<ShoutingBuilder>()));
            var writer = container.Resolve<ISdDtfWriter>();
            var chunk = writer.AddChunk("c", null);

            // At priority 1 the test builder wins and upper-cases the value. At -1 a built-in
            // string builder wins and keeps "oak" unchanged.
            Assert.Equal(expected, writer.AddItem(chunk, "oak", null).Value);
            Assert.Equal("rhino.mesh", writer.AddItem(chunk, Host.Quad(), null).TypeHint.Name);
            // An object that no builder supports makes AddItem throw ArgumentException, whether it
            // is geometry or a bare object.
            Assert.Throws<ArgumentException>(() => writer.AddItem(chunk, new TestGeometry(), null));
            Assert.Throws<ArgumentException>(() => writer.AddItem(chunk, new object(), null));
            // The Rhino builder refuses the same geometry both through IsObjectSupported and when
            // asked to create an item directly.
            var rhinoBuilder = container.ResolveAll<ISdDtfDataItemBuilder>().OfType<Rhino3dmSdDtfDataItemBuilder>().Single();
            Assert.False(rhinoBuilder.IsObjectSupported(new TestGeometry()));
            Assert.Throws<ArgumentException>(() => rhinoBuilder.CreateDataItem(new TestGeometry()));
        }

        [Fact]
        public void ReadsTheStandInServersFormAndRefusesUnreadableGeometry()
        {
            // Three chunks each point to one node with one item: a double, a colour written as a
            // hex string, and a mesh whose 3-byte buffer is not a readable 3dm file. The accessor
            // id is a fresh GUID each run.
            var asset = @"{""asset"":{""version"":""1.0"",""generator"":""ElviDexServer stand-in""},
                ""chunks"":[{""name"":""chunk-width"",""typeHint"":0,""nodes"":[0],""items"":[]},{""name"":""chunk-colour"",""typeHint"":1,""nodes"":[1],""items"":[]},
                            {""name"":""chunk-top"",""typeHint"":2,""nodes"":[2],""items"":[]}],
                ""nodes"":[{""name"":""[0]"",""typeHint"":0,""items"":[0]},{""name"":""[0]"",""typeHint"":1,""items"":[1]},{""name"":""[0]"",""typeHint"":2,""items"":[2]}],
                ""items"":[{""typeHint"":0,""value"":3},{""typeHint"":1,""value"":""0xff000080""},{""typeHint"":2,""accessor"":0}],
                ""typeHints"":[{""name"":""double""},{""name"":""color""},{""name"":""rhino.mesh""}],
                ""accessors"":[{""bufferView"":0,""id"":""" + Guid.NewGuid() + @"""}],
                ""bufferViews"":[{""buffer"":0,""byteOffset"":0,""byteLength"":3,""contentType"":""model/vnd.3dm""}],
                ""buffers"":[{""byteLength"":3,""uri"":""data:application/octet-stream;base64,AAAA""}]}";
            var container = Create();

            var wrappers = container.Resolve<ISdtfUtils>().CreateChunkWrappers(new[] { new MemoryStream(Encoding.UTF8.GetBytes(asset)) }).ToList();

            Assert.Equal(new[] { "chunk-width", "chunk-colour", "chunk-top" }, wrappers.Select(w => w.Name));
            Assert.True(wrappers[0].TryGetValues<double>(out var width));
            Assert.Equal(3.0, Assert.Single(width).Object);
            Assert.Empty(width.Single().Attributes.UserDictionary);
            Assert.True(wrappers[1].TryGetValues<Color>(out var colour));
            // The hex string "0xff000080" is read in RRGGBBAA order: ff gives red 255, 00 gives
            // green and blue 0, and 80 gives alpha 128.
            Assert.Equal(Color.FromArgb(128, 255, 0, 0).ToArgb(), ((Color)colour.Single().Object).ToArgb());
            Assert.Equal("color", wrappers[1].Chunk.TypeHint.Name);
            // The unreadable mesh makes TryGetValues return false with an empty result instead of
            // throwing.
            Assert.False(wrappers[2].TryGetValues<object>(out var top));
            Assert.Empty(top);
        }
    }
}
