/*
 * Tests the Grasshopper casting and baking services. It covers unwrapping goo and attribute
 * wrappers, casting to Rhino geometry, reading attributes and materials from wrappers, filling a
 * parameter's persistent data, and baking a parameter's data into a document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.Material;
using ElviDex.Tests.Core;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;
using Point = Rhino.Geometry.Point;

namespace ElviDex.Tests.Gh
{
    public class CastingBakingTests
    {
        private readonly IGhCasting casting;
        private readonly IGhBaking baking;

        public CastingBakingTests()
        {
            var container = GhContainer.Create();
            casting = container.Resolve<IGhCasting>();
            baking = container.Resolve<IGhBaking>();
        }

        /// <summary>
        /// Wraps an object, or null, together with a one-entry attribute dictionary, the form that
        /// the casting calls accept as hyper attributes.
        /// </summary>
        private static GH_ObjectWrapper Hyper(object obj, string key, object value) =>
            new GH_ObjectWrapper(new SdGhObjectAttributes(obj, new Dictionary<string, object> { { key, value } }));

        [Fact]
        public void UnwrapAndCastToGeometry()
        {
            var mesh = new Mesh();
            // A wrapper with attributes unwraps to the same inner object and a number goo to its
            // double, while a wrapper of null fails.
            Assert.True(casting.UnwrapObjectFromGrasshopper(Hyper(mesh, "name", "n"), out var unwrapped) && unwrapped == mesh);
            Assert.True(casting.UnwrapObjectFromGrasshopper(new GH_Number(2.5), out unwrapped) && (double)unwrapped == 2.5);
            Assert.False(casting.UnwrapObjectFromGrasshopper(new GH_ObjectWrapper(null), out unwrapped));

            Assert.True(casting.TryCastToRhinoGeometry(new GH_Point(new Point3d(1, 2, 3)), out var geometry) && ((Point)geometry).Location.Equals(new Point3d(1, 2, 3)));
            Assert.True(casting.TryCastToRhinoGeometry(new GH_ObjectWrapper(new Polyline(new[] { Point3d.Origin, new Point3d(1, 0, 0) })), out geometry) && geometry is PolylineCurve);
            Assert.False(casting.TryCastToRhinoGeometry(new GH_String("x"), out geometry));
        }

        [Fact]
        public void HyperAttributesAndTheirMaterial()
        {
            var material = new TestMaterial();
            Assert.False(casting.TryExtractHyperAttribute(new GH_Mesh(new Mesh()), out var attributes));
            // A plain mesh goo carries no attributes, and a material under the "material" key is
            // returned as the same object.
            Assert.True(casting.TryExtractHyperAttribute(Hyper(null, "material", material), out attributes));
            Assert.True(casting.TryGetMaterialFromAttributes(attributes, out var found, false) && found == material);

            Assert.True(casting.TryExtractHyperAttribute(Hyper(null, "color", Color.FromArgb(128, 255, 0, 0)), out attributes));
            Assert.False(casting.TryGetMaterialFromAttributes(attributes, out found, false));
            // A color alone yields a material only when the last argument is true. Alpha 128
            // becomes transparency 1 − 128/255 ≈ 0.498, which rounds to 0.5.
            Assert.True(casting.TryGetMaterialFromAttributes(attributes, out found, true));
            Assert.Equal((255, 0, 0, 0.5), (found.Color.R, found.Color.G, found.Color.B, Math.Round(found.Transparency, 1)));
        }

        [Fact]
        public void PopulateParamPersistentCastsOrLeavesDataUnchanged()
        {
            var param = new Param_Number();
            var tree = new GH_Structure<IGH_Goo>();
            tree.Append(new GH_String("2.5"), new GH_Path(0));
            tree.Append(new GH_Integer(3), new GH_Path(1));

            // The string "2.5" is cast to a number, and both paths are kept.
            Assert.True(casting.PopulateParamPersistent(param, tree, true));
            Assert.Equal(new[] { 2.5, 3.0 }, param.PersistentData.Select(g => g.Value));
            Assert.Equal(2, param.PersistentData.PathCount);

            tree.Append(new GH_String("abc"), new GH_Path(1));
            // One item that cannot be cast fails the whole tree or item and leaves the two earlier
            // values in place. A single item that can be cast replaces them all.
            Assert.False(casting.PopulateParamPersistent(param, tree, true));
            Assert.False(casting.PopulateParamPersistent(param, new GH_String("abc")));
            Assert.Equal(2, param.PersistentData.Count());
            Assert.True(casting.PopulateParamPersistent(param, new GH_String("7")));
            Assert.Equal(7.0, param.PersistentData.Single().Value);
        }

        [Fact]
        public void BakeGeometryWithAttributesOntoLayer()
        {
            var doc = new RhinoDoc();
            var param = new Param_GenericObject();
            param.AddVolatileDataList(new GH_Path(0), new object[] { new Point3d(1, 0, 0), "text", Hyper(new Point(Point3d.Origin), "name", "n") });
            var att = new ObjectAttributes { Name = "baked" };
            var ids = new List<Guid> { Guid.Empty };

            // ids starts with one entry and each bake appends to it. The first call bakes onto
            // layer Walls, which the call creates; the second gives no layer and bakes onto index
            // 0, the Default layer.
            baking.BakeGeometry(param, doc, att, ids, "Walls");
            baking.BakeGeometry(param, doc, att, ids, null);

            // Two bakes add four ids: the string item is skipped, while the point and the wrapped
            // point are baked each time.
            Assert.Equal(5, ids.Count);
            var objects = ids.Skip(1).Select(id => doc.Objects.FindId(id)).ToList();
            // Every object keeps the passed Name, including the one wrapped with name n.
            Assert.All(objects, o => Assert.Equal("baked", o.Attributes.Name));
            var walls = doc.Layers.FindName("Walls", -1).Index;
            Assert.Equal(new[] { walls, walls, 0, 0 }, objects.Select(o => o.Attributes.LayerIndex));
            // The caller's attributes stay on layer 0 after baking onto Walls.
            Assert.Equal(0, att.LayerIndex);
        }
    }
}
