/*
 * Declares how Grasshopper geometry becomes file assets: goo is baked into a Rhino document with
 * given attributes and exported; IsSupported overloads let callers check a format before baking.
 */
using System.Collections.Generic;
using ElviDex.Public.Assets;
using ElviDex.Public.Export;
using ElviDex.Public.Rhino.Export;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;

namespace ElviDex.Public.Grasshopper.Export
{
    /// <summary>
    /// Exports geometry of goo or of bake-aware objects to files of a format, as assets
    /// </summary>
    public interface IGhGeometryExporter
    {
        IEnumerable<IAsset> BakeAndExportGeometry(IEnumerable<IGH_Goo> goos, RhinoDoc doc, ObjectAttributes att, IRhObjectExporterOptions options);
        IEnumerable<IAsset> BakeAndExportGeometry(IGH_DocumentObject docObj, RhinoDoc doc, ObjectAttributes att, IRhObjectExporterOptions options, string fallbackFileExtension);
        /// <summary>
        /// Takes the same options and fallback extension as the document-object overload of
        /// BakeAndExportGeometry, so that call can be checked beforehand with identical arguments.
        /// </summary>
        bool IsSupported(IRhObjectExporterOptions options, string fallbackFileExtension);
        bool IsSupported(ExportFormat format);
        bool IsSupported(string format);
    }
}
