/*
 * Checks the Grasshopper geometry exporter that the plug-in's container resolves. The exporter
 * bakes goos into a Rhino document, exports them in the requested format and removes them again.
 * The first test sends a mixed list through to a 3dm file and reads it back with File3dm. The
 * second covers an unsupported format, input without geometry, an empty list and a parameter
 * without data. Both tests end by checking that the document holds no objects.
 */
using System;
using System.Linq;
using ElviDex.Public.Export;
using ElviDex.Public.Grasshopper.Export;
using ElviDex.Public.Rhino.Export;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using GrasshopperHost;
using Rhino;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.Geometry;
using Xunit;

namespace ElviDex.Tests.Gh
{
    public class GeometryExporterTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test resolves the exporter from
        /// a new container.
        /// </summary>
        private readonly IGhGeometryExporter exporter = GhContainer.Create().Resolve<IGhGeometryExporter>();

        [Fact]
        public void GooBakedExportedAs3dmReadBackAndRemoved()
        {
            var doc = new RhinoDoc();
            // The string goo has no geometry, so only the mesh and the point are expected in the
            // file, in input order.
            var goos = new IGH_Goo[] { new GH_Mesh(Host.Quad()), new GH_String("no geometry"), new GH_Point(new Point3d(1, 2, 3)) };

            // All goos yield a single asset, and the name given in the attributes is expected on
            // each exported object.
            var asset = Assert.Single(exporter.BakeAndExportGeometry(goos, doc, new ObjectAttributes { Name = "part" }, new RhObjectExporterOptions(ExportFormat.Format3DM)));

            Assert.Equal(("model/vnd.3dm", "3dm"), (asset.ContentType, asset.FileExtension));
            var file = File3dm.FromByteArray(asset.Data);
            Assert.Equal(new[] { "Mesh", "Point" }, file.Objects.Select(o => o.Geometry.GetType().Name));
            Assert.All(file.Objects, o => Assert.Equal("part", o.Attributes.Name));
            Assert.Equal(new Point3d(1, 2, 3), ((Point)file.Objects.Last().Geometry).Location);
            // The document is empty afterwards, so whatever was baked for the export has been
            // removed.
            Assert.Equal(0, doc.Objects.Count);
        }

        [Fact]
        public void UnsupportedEmptyAndNotBakeAware()
        {
            var doc = new RhinoDoc();
            var options = new RhObjectExporterOptions(ExportFormat.Format3DM);

            // PNG options give null rather than an empty list, which keeps an unsupported format
            // apart from input that has nothing to export.
            Assert.Null(exporter.BakeAndExportGeometry(new IGH_Goo[] { new GH_Point(Point3d.Origin) }, doc, null, new RhObjectExporterOptions(ExportFormat.FormatPNG)));
            Assert.Empty(exporter.BakeAndExportGeometry(new IGH_Goo[] { new GH_String("x") }, doc, null, options));
            // An empty goo list with null options throws, instead of giving null or an empty list.
            Assert.Throws<ArgumentException>(() => exporter.BakeAndExportGeometry(new IGH_Goo[0], doc, null, null));
            Assert.Null(exporter.BakeAndExportGeometry(new Param_Point(), doc, null, null, "3dm"));
            // With 3DM options and the extension "png" the result is true, so here the extension
            // does not override the options.
            Assert.Equal((true, false, true), (exporter.IsSupported(null, "3dm"), exporter.IsSupported("obj"), exporter.IsSupported(options, "png")));
            Assert.Equal(0, doc.Objects.Count);
        }
    }
}
