/*
 * Exports Rhino document objects to a 3dm file: both public overloads find a format, from the path
 * ending or from the options, and pass it to one private routine that copies the found objects
 * into a File3dm and writes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElviDex.Public.Export;
using Rhino;
using Rhino.FileIO;

namespace ElviDex.Public.Rhino.Export
{
    /// <summary>
    /// Exports Rhino objects; supports 3dm
    /// </summary>
    public class RhObjectExporterSingleton : ExportBase, IRhObjectExporter
    {
        public RhObjectExporterSingleton(IExportUtilities exportUtilities) : base(exportUtilities)
        {
        }

        /// <inheritdoc/>
        public ExportStatus ExportObjects(RhinoDoc doc, IEnumerable<Guid> objectIds, string path)
        {
            return ExportObjects(doc, objectIds, path, ExportUtilities.GuessFormatFromFileEnding(path));
        }

        /// <inheritdoc/>
        public ExportStatus ExportObjects(RhinoDoc doc, IEnumerable<Guid> objectIds, string path, IRhObjectExporterOptions options)
        {
            return ExportObjects(doc, objectIds, path, options.GetExportFormat());
        }

        private ExportStatus ExportObjects(RhinoDoc doc, IEnumerable<Guid> objectIds, string path, ExportFormat format)
        {
            // Unsupported formats fail before any object is looked up.
            if (!IsSupported(format))
                return ExportStatus.Failure;

            var file = new File3dm();
            foreach (var id in objectIds)
            {
                var obj = doc.Objects.FindId(id);
                // Ids with no object in the document are skipped silently.
                if (obj != null)
                    file.Objects.Add(obj.Geometry, obj.Attributes);
            }
            // Zero found objects, including an empty id list, gives EmptyResult and writes no
            // file.
            if (file.Objects.Count == 0)
                return ExportStatus.EmptyResult;

            try
            {
                return file.Write(path, 0) ? ExportStatus.Success : ExportStatus.Failure;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only IO and access errors become Failure; any other exception from the write
                // propagates.
                return ExportStatus.Failure;
            }
        }

        /// <inheritdoc/>
        public override bool IsSupported(ExportFormat format)
        {
            return format == ExportFormat.Format3DM;
        }
    }
}
