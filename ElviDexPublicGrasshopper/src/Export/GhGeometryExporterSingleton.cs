using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;
using ElviDex.Public.Assets;
using ElviDex.Public.Export;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.Rhino.Export;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Guid = System.Guid;
using ElviDex.Public.Misc;
using ElviDex.Common.Assets;

namespace ElviDex.Public.Grasshopper.Export
{
    /// <summary>
    /// Exports geometry by baking it into the Rhino document, writing it to a temporary file and
    /// reading that file back as an asset. Baked objects are deleted again.
    /// </summary>
    public class GhGeometryExporterSingleton : IGhGeometryExporter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GhGeometryExporterSingleton(
            IRhObjectExporter rhObjectExporter,
            IAssetTypedFactory assetTypedFactory,
            IAssetUtilities assetUtilities,
            IExportUtilities exportUtilities,
            IGhBaking ghBaking
            )
        {
            RhObjectExporter = rhObjectExporter;
            AssetTypedFactory = assetTypedFactory;
            AssetUtilities = assetUtilities;
            ExportUtilities = exportUtilities;
            GhBaking = ghBaking;
        }

        /// <summary>
        /// Rhino object exporter object
        /// </summary>
        private IRhObjectExporter RhObjectExporter { get; set; }

        /// <summary>
        /// Asset factory object
        /// </summary>
        private IAssetTypedFactory AssetTypedFactory { get; set; }

        private IAssetUtilities AssetUtilities { get; set; }

        /// <summary>
        /// For classifying export file entensions into known file types
        /// </summary>
        public IExportUtilities ExportUtilities { get; set; }

        /// <summary>
        /// Utility object for modifiying baking layer / group names.
        /// </summary>
        private IGhBaking GhBaking { get; set; }

        /// <summary>
        /// Property to retrieve the extension of the default 3dm format
        /// </summary>
        private string DefaultFileType => "3dm";

        public IEnumerable<IAsset> BakeAndExportGeometry(IEnumerable<IGH_Goo> goos, RhinoDoc doc, ObjectAttributes att, IRhObjectExporterOptions options)
        {
            if (options == null)
                throw new ArgumentException("Export options must not be null.");

            // Returns null, not an empty list, for an unsupported format. An empty list means the
            // export produced nothing.
            if (!IsSupported(options, null))
                return null;

            var objectIds = new List<Guid>();

            GhBaking.BakeGeometry(goos, doc, att, objectIds);

            // A fresh GUID names the temporary file, so files from separate calls do not collide.
            return ExportGeometry(objectIds, doc, att, options, null, Guid.NewGuid());
        }

        public IEnumerable<IAsset> BakeAndExportGeometry(
            IGH_DocumentObject docObj,
            RhinoDoc doc, ObjectAttributes att,
            IRhObjectExporterOptions options,
            string fallbackFileExtension
            )
        {
            if (!IsSupported(options, fallbackFileExtension))
                return null;

            // Returns null if the object cannot bake or bake capability is turned off.
            if (!(docObj is IGH_BakeAwareObject bakeAwareObject))
                return null;
            else if (!bakeAwareObject.IsBakeCapable)
                return null;

            var objectIds = new List<Guid>();

            // The overload that takes no attributes is used when none are given.
            if (att is null)
                bakeAwareObject.BakeGeometry(doc, objectIds);
            else
                bakeAwareObject.BakeGeometry(doc, att, objectIds);

            // The instance GUID names the temporary file, so repeated exports of the same object
            // use the same path.
            return ExportGeometry(objectIds, doc, att, options, fallbackFileExtension, docObj.InstanceGuid);
        }

        /// <summary>
        /// Returns null on failure and an empty list when nothing was exported. The baked objects
        /// are always removed from the document.
        /// </summary>
        private IEnumerable<IAsset> ExportGeometry(List<Guid> objectIds,
            RhinoDoc doc, ObjectAttributes att,
            IRhObjectExporterOptions options,
            string fallbackFileExtension,
            Guid? filenameGuid = null
            )
        {
            var fileExtension = GetFileExtension(options, fallbackFileExtension);

            // Create temporary file name
            var tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"{filenameGuid ?? Guid.NewGuid()}.{fileExtension}");

            Stream stream = null;
            try
            {
                // With no options, the exporter chooses its settings from the file extension
                // alone.
                var status = options == null
                    ? RhObjectExporter.ExportObjects(doc, objectIds, tempFile)
                    : RhObjectExporter.ExportObjects(doc, objectIds, tempFile, options);

                // Remove objects from the doc
                doc.Objects.Delete(objectIds, true);
                // Cleared so the finally block does not delete the objects a second time.
                objectIds.Clear();

                // Handle export result
                if (status == ExportStatus.EmptyResult)
                    return new List<IAsset>();
                else if (status != ExportStatus.Success)
                    return null;

                // Copy temp file to a new stream and delete temp file
                stream = new MemoryStream();
                // Opened only after the export has finished, and the stream is rewound so the
                // asset reads from the start.
                using (var f = new FileStream(tempFile, FileMode.Open))
                {
                    f.CopyTo(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch
            {
                // A stream that could not be filled from the file is no result.
                stream = null;
            }
            finally
            {
                // The temporary file is removed on every path, and a failed delete is ignored.
                if (File.Exists(tempFile))
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                    }
                }

                // Deletes the baked objects when an exception came before the first delete.
                if (objectIds.Count > 0)
                    doc.Objects.Delete(objectIds, true);
            }

            // A null stream means the export or the file read failed.
            if (stream == null)
                return null;

            // Create an asset from the temp file
            var asset = AssetTypedFactory.CreateAsset(stream,
                AssetUtilities.ContentTypeFromFileName(fileExtension),
                fileExtension
                );

            AssetTypedFactory.Release(asset);
            return new List<IAsset>() { asset };
        }

        /// <summary>
        /// GetFileExtension
        /// </summary>
        private string GetFileExtension(IRhObjectExporterOptions options, string fallbackFileExtension)
        {
            // Precedence: the options' extension first, then the fallback, then 3dm.
            if (options != null)
                return options.GetFileExtension();
            else if (!string.IsNullOrEmpty(fallbackFileExtension))
                return fallbackFileExtension;
            return DefaultFileType;
        }

        /// <summary>
        /// Indicates whether the Rhino Object Exporter is able to export the given options.
        /// </summary>
        /// <param name="options">The options to check</param>
        /// <param name="fallbackFileExtension">A default file extension in case the options are <code>null</code></param>
        /// <returns><code>true</code> if the Rhino Object Exporter is able to export the options</returns>
        public bool IsSupported(IRhObjectExporterOptions options, string fallbackFileExtension)
        {
            // The extension string, not an ExportFormat, is passed to the exporter's check.
            var format = GetFileExtension(options, fallbackFileExtension);
            return IsSupported(format);
        }

        /// <summary>
        /// Indicates whether the Rhino Object Exporter is able to export the given format.
        /// </summary>
        /// <param name="format">The format to check</param>
        /// <returns><code>true</code> if the Rhino Object Exporter is able to export the format</returns>
        public bool IsSupported(ExportFormat format)
        {
            return RhObjectExporter.IsSupported(format);
        }

        /// <summary>
        /// Indicates whether the Rhino Object Exporter is able to export the given format.
        /// </summary>
        /// <param name="format">The format to check</param>
        /// <returns><code>true</code> if the Rhino Object Exporter is able to export the format</returns>
        public bool IsSupported(string format)
        {
            return RhObjectExporter.IsSupported(format);
        }
    }
}
