using System;
using System.Collections.Generic;
using ElviDex.Public.Export;
using Rhino;

namespace ElviDex.Public.Rhino.Export
{
    /// <summary>
    /// Writes objects of a Rhino document to a file
    /// </summary>
    public interface IRhObjectExporter
    {
        /// <summary>
        /// Exports the objects in the format of the file's ending
        /// </summary>
        ExportStatus ExportObjects(RhinoDoc doc, IEnumerable<Guid> objectIds, string path);
        /// <summary>
        /// Exports the objects in the format of the options
        /// </summary>
        ExportStatus ExportObjects(RhinoDoc doc, IEnumerable<Guid> objectIds, string path, IRhObjectExporterOptions options);
        bool IsSupported(ExportFormat format);
        bool IsSupported(string fileEnding);
    }
}
