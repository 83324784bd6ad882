/*
 * Checks that Grasshopper data trees keep their paths, item types, values and attributes through
 * sdTF, and that named trees become a single scene of nodes. Create builds a fresh container for
 * each test, Attributed wraps a value with an attribute dictionary, and Describe reduces a tree to
 * comparable strings. The first test passes a tree through IGeometryBackendUtil, ISdtfUtils and
 * the chunk extractor in that order. The second test feeds chunk inputs straight to the glTF
 * converter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ElviDex.Common.Container;
using ElviDex.Public.Gltf;
using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.Util;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using GrasshopperHost;
using Rhino.Geometry;
using Xunit;

namespace ElviDex.Tests.SdDtf
{
    public class GhSdDtfTests
    {
        /// <summary>
        /// Each test resolves from a new container built from the test assembly and the listed
        /// assemblies, so no registration or state is shared between tests.
        /// </summary>
        private static IIocContainer Create() => Initializer.InitializeContainer(typeof(GhSdDtfTests).Assembly, new List<string>
            { "ElviDex", "ElviDexPublicRhinoSdDtfBuilder", "ElviDexSDK", "ElviDexPublicGrasshopper", "ElviDexPublicGrasshopperSdDtf" }, null, null, false);

        /// <summary>
        /// Attribute pairs become a dictionary, so a repeated key makes ToDictionary throw.
        /// GH_ObjectWrapper lets the attributed value sit in a tree of IGH_Goo.
        /// </summary>
        private static IGH_Goo Attributed(object value, params (string Key, object Value)[] attributes) =>
            new GH_ObjectWrapper(new SdGhObjectAttributes(value, attributes.ToDictionary(a => a.Key, a => a.Value)));

        /// <summary>
        /// Colours compare by ARGB integer and meshes by vertex and face counts. Everything else
        /// uses the invariant culture, so 2.5 always prints as "2.5".
        /// </summary>
        private static string Text(object value) => value is Color c ? c.ToArgb().ToString() : value is Mesh m ? $"mesh {m.Vertices.Count} {m.Faces.Count}"
            : Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>Path, goo type, value and attributes of each item.</summary>
        private static IEnumerable<string> Describe(GH_Structure<IGH_Goo> tree) => tree.Paths.SelectMany(p => tree.get_Branch(p).Select(goo =>
        {
            // Unwrapped attribute objects are described by their inner value plus their keys
            // sorted by name, so insertion order does not matter; a plain item gets an empty
            // attribute part.
            var attributes = goo.ScriptVariable() as ISdGhObjectAttributes;
            return $"{p} {goo.GetType().Name} {Text(attributes?.Object ?? goo.ScriptVariable())} "
                + string.Join(";", attributes?.UserDictionary.OrderBy(a => a.Key).Select(a => a.Key + "=" + Text(a.Value)) ?? new string[0]);
        }));

        [Fact]
        public void TreeUploadedForAnSdtfParameterReadsBackAsTheSameTree()
        {
            var container = Create();
            var tree = new GH_Structure<IGH_Goo>();
            tree.Append(new GH_Number(2.5), new GH_Path(0, 1));
            tree.Append(Attributed("oak", ("name", "wood")), new GH_Path(0, 1));
            tree.Append(new GH_Colour(Color.FromArgb(64, 10, 20, 30)), new GH_Path(0, 1));
            tree.Append(Attributed(new Point3d(1, 2, 3), ("layer", "Pivots"), ("plotWeight", 0.5), ("color", Color.Red)), new GH_Path(2));
            tree.Append(Attributed(Host.Quad(), ("name", "Top"), ("legs", 4)), new GH_Path(2));
            tree.Append(new GH_Mesh(Host.Quad()), new GH_Path(3, 0, 7));
            // A Mesh parameter makes CreateParameterData write the tree as an sdTF stream
            // (data.SdtfStream), which is then read back as exactly one chunk.
            var parameter = new GeometryBackendParameterDto { Id = "param-1", Type = ParameterTypeEnum.Mesh };

            var data = container.Resolve<IGeometryBackendUtil>().CreateParameterData(parameter, tree);
            var wrapper = Assert.Single(container.Resolve<ISdtfUtils>().CreateChunkWrappers(new[] { data.SdtfStream }));
            var back = container.Resolve<IGhStructureToSdDtfAssetConverter>().ExtractChunkData(wrapper.Chunk);

            Assert.Equal("param-1", back.Name);
            // Paths must come back in the same order, including the deep path {3;0;7}.
            Assert.Equal(tree.Paths, back.GH_Structure.Paths);
            // The description includes the goo class name, so each item must also come back with
            // the same goo type.
            Assert.Equal(Describe(tree), Describe(back.GH_Structure));
        }

        [Fact]
        public void NamedTreesBecomeOneSceneWithANodePerTreeBranchAndItem()
        {
            var converter = Create().Resolve<IGhStructureToSdtfGltfAssetConverter>();
            var walls = new GH_Structure<IGH_Goo>();
            walls.Append(Attributed(Host.Quad(), ("color", Color.Red)), new GH_Path(0));
            walls.Append(new GH_Curve(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0) })), new GH_Path(0));
            foreach (var goo in new IGH_Goo[] { new GH_Point(new Point3d(1, 2, 3)), new GH_Number(4), new GH_Mesh(new Mesh()), null })
                walls.Append(goo, new GH_Path(1, 2));
            var notes = new GH_Structure<IGH_Goo>();
            notes.Append(new GH_String("text"), new GH_Path(5));

            // Two named trees still give exactly one scene, with one top node per tree in input
            // order.
            var scene = Assert.Single(converter.CreateAssetFromChunkInputs(new[] { new GhSdDtfChunkData(walls, "walls", null), new GhSdDtfChunkData(notes, "notes", null) }).Scenes);

            Assert.Equal(new[] { "walls", "notes" }, scene.Nodes.Select(n => n.Name));
            // Z-up to Y-up, column after column: X stays, Y turns to -Z, Z turns to Y
            Assert.Equal(new double[] { 1, 0, 0, 0, 0, 0, -1, 0, 0, 1, 0, 0, 0, 0, 0, 1 }, scene.Nodes[0].Matrix.Select(v => Math.Round(v, 6)));
            // Branch nodes are named by their path text and carry no matrix of their own; only the
            // tree node holds the axis change.
            Assert.Equal(new[] { "[0]", "[1,2]" }, scene.Nodes[0].Children.Select(n => n.Name));
            Assert.Null(scene.Nodes[0].Children[0].Matrix);
            var items = scene.Nodes[0].Children.SelectMany(b => b.Children).ToList();
            // Item names are indexes that restart in every branch, and the null goo still gets its
            // own node "3".
            Assert.Equal(new[] { "0", "1", "0", "1", "2", "3" }, items.Select(n => n.Name));
            // Only the attributed quad, the polyline curve and the point give geometry; the
            // number, the empty mesh and the null item give none.
            Assert.Equal(new[] { "Mesh", "Polyline", "Point3d", null, null, null }, items.Select(n => n.Geometry?.GetType().Name));
            Assert.Equal(2, ((Polyline)items[1].Geometry).Count);
            Assert.Equal(new Point3d(1, 2, 3), items[2].Geometry);
            // The "color" attribute becomes the item's material colour, while the curve has no
            // attributes and so gets no material.
            Assert.Equal(Color.Red.ToArgb(), items[0].Material.Color.ToArgb());
            Assert.Null(items[1].Material);
            var note = Assert.Single(Assert.Single(scene.Nodes[1].Children).Children);
            Assert.Equal(("[5]", "0", null), (scene.Nodes[1].Children[0].Name, note.Name, note.Geometry));

            // No inputs still produce one scene, just with no nodes.
            Assert.Empty(Assert.Single(converter.CreateAssetFromChunkInputs(new IGhSdDtfChunkData[0]).Scenes).Nodes);
        }
    }
}
