/*
 * Turns the data of a Grasshopper parameter, or a sequence of goo items, into a single asset for a
 * requested file format. Each entry point first sorts the format with the export utilities into
 * text, image, document or (for the options overload) stream. It then scans the goo. Text collects
 * every item castable to a string and writes them into an in-memory stream. Image takes the first
 * non-null bitmap, and document or stream takes the first non-null stream. The asset factory
 * builds the asset from that stream or bitmap, and Release is called on it before it is handed
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElviDex.Public.Assets;
using Guid = System.Guid;
using Grasshopper.Kernel;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ElviDex.Public.Misc;
using System.IO;
using ElviDex.Public.Export;
using ElviDex.Common.Assets;

namespace ElviDex.Public.Grasshopper.Export
{
    /// <summary>
    /// Implementation of IGhGeneralExporter as singleton
    /// </summary>
    public class GhGeneralExporterSingleton : ExportBase, IGhGeneralExporter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GhGeneralExporterSingleton(
            IAssetTypedFactory assetTypedFactory,
            IAssetUtilities assetUtilities,
            IExportUtilities exportUtilities
            ) : base(exportUtilities)
        {
            // The export utilities go to the base constructor and are used below as
            // ExportUtilities; the two dependencies kept here handle asset creation and
            // content-type lookup.
            AssetTypedFactory = assetTypedFactory;
            AssetUtilities = assetUtilities;
        }

        /// <summary>
        /// Object for creating new assets from streams.
        /// </summary>
        private IAssetTypedFactory AssetTypedFactory { get; set; }

        /// <summary>
        /// Object for performs various utility operations for assets.
        /// </summary>
        private IAssetUtilities AssetUtilities { get; set; }

        /// <summary>
        /// Returns an empty list, never null, when the format is not recognised or no usable data
        /// is found.
        /// </summary>
        public IEnumerable<IAsset> ExportData(IGH_Param param, string fileType)
        {
            // The same fileType string serves for format detection, content type lookup and the
            // extension passed to the factory.
            var format = ExportUtilities.GuessFormatFromFileEnding(fileType);
            var contentType = AssetUtilities.ContentTypeFromFileName(fileType);

            // Result collection of assets
            IEnumerable<IAsset> assets = new List<IAsset>();

            // Creation from streams.
            if (ExportUtilities.IsTextFileFormat(format))
            {
                List<string> lines = new List<string>();
                // AllData(true) flattens every branch of the data tree and skips null items.
                foreach (var goo in param.VolatileData.AllData(true))
                {
                    // Items that cannot be cast to a string are skipped, not reported.
                    GH_String s = new GH_String();
                    if (s.CastFrom(goo))
                        lines.Add(s.Value);
                }

                // Nothing to convert into an asset
                if (lines.Count <= 0)
                    return assets;

                // The StreamWriter is built without an explicit encoding, so it writes UTF-8
                // without a byte order mark.
                var stream = new MemoryStream();
                var sw = new StreamWriter(stream);

                for (int i = 0, n = lines.Count; i < n; i++)
                {
                    var l = lines[i];
                    // Every line gets an Environment.NewLine terminator unless it already has one.
                    // For example, on Windows "a" and "b\r\n" are written as "a\r\nb\r\n".
                    if (!l.EndsWith(Environment.NewLine)) l += Environment.NewLine;
                    sw.Write(l);
                }
                // Flush moves the buffered text into the memory stream before the factory reads
                // it.
                sw.Flush();

                var asset = AssetTypedFactory.CreateAsset(stream, contentType, fileType);
                // Release is called right after creation, and the same instance is still put in
                // the result.
                AssetTypedFactory.Release(asset);
                assets = new List<IAsset>() { asset };
            }

            // Creation from bitmap.
            else if (ExportUtilities.IsImageFileFormat(format))
            {
                Bitmap bitmap = null;
                foreach (var goo in param.VolatileData.AllData(true))
                {
                    // Only the first item that casts to a non-null bitmap is used; later items are
                    // ignored.
                    if (goo.CastTo<Bitmap>(out bitmap) && bitmap != null)
                        break;
                }

                // Nothing to convert into an asset
                if (bitmap == null)
                    return assets;

                // Empty image nothing to convert into an asset
                if (bitmap.Width == 0 || bitmap.Height == 0)
                    return assets;

                // Quality is fixed at 100 here, while the options overload can lower it.
                var asset = AssetTypedFactory.CreateAssetBitmap(bitmap, contentType, fileType, 100);
                AssetTypedFactory.Release(asset);
                assets = new List<IAsset>() { asset };
            }

            else if (ExportUtilities.IsDocumentFileFormat(format))
            {
                Stream stream = null;
                foreach (var goo in param.VolatileData.AllData(true))
                {
                    // The first item that casts to a non-null stream is passed on as it is, with
                    // no copying or rewinding.
                    if (goo.CastTo<Stream>(out stream) && stream != null)
                        break;
                }

                // Nothing to convert into an asset
                if (stream == null)
                    return assets;

                var asset = AssetTypedFactory.CreateAsset(stream, contentType, fileType);
                AssetTypedFactory.Release(asset);
                assets = new List<IAsset>() { asset };
            }

            // Reached with the initial empty list when the format is neither text, image nor
            // document.
            return assets;
        }

        /// <summary>
        /// Wraps the goo overload, turning its null result into an empty list.
        /// </summary>
        public IEnumerable<IAsset> ExportData(IGH_Param param, IExportOptions options)
        {
            var allData = param.VolatileData.AllData(true);
            var assets = new List<IAsset>();
            var asset = ExportData(allData, options);
            if (asset != null)
                assets.Add(asset);
            return assets;
        }

        /// <summary>
        /// Unlike the file-type overload, this one returns null when nothing can be exported. It
        /// also accepts stream formats, and takes extension and format from the options.
        /// </summary>
        public IAsset ExportData(IEnumerable<global::Grasshopper.Kernel.Types.IGH_Goo> goos, IExportOptions options)
        {
            var fileExtension = options.GetFileExtension();
            var contentType = AssetUtilities.ContentTypeFromFileName(fileExtension);
            var format = options.GetExportFormat();

            // Creation from stream
            if (ExportUtilities.IsTextFileFormat(format))
            {
                // A missing EndOfLine property counts as CRLF. Any value other than "CR" or "LF"
                // also behaves as CRLF.
                var eol = options.HasProperty("EndOfLine") ? options.GetPropertyValueAsString("EndOfLine") : "CRLF";

                // UTF-8 is the default, and unknown Encoding values keep it. "UTF_8" writes a byte
                // order mark, while "UTF_8_NO_BOM" does not.
                Encoding encoding = Encoding.UTF8;
                if (options.HasProperty("Encoding"))
                {
                    var e = options.GetPropertyValueAsString("Encoding");
                    if (e == "ASCII")
                    {
                        encoding = Encoding.ASCII;
                    }
                    else if (e == "UTF_8_NO_BOM")
                    {
                        encoding = new UTF8Encoding(false);
                    }
                    else if (e == "UTF_8")
                    {
                        encoding = new UTF8Encoding(true);
                    }
                }

                var lines = new List<string>();
                foreach (var goo in goos)
                {
                    GH_String s = new GH_String();
                    if (s.CastFrom(goo))
                    {
                        var l = s.Value;
                        // Only occurrences of Environment.NewLine inside a value are converted. On
                        // Windows with LF, "a\r\nb" becomes "a\nb", and CRLF leaves values
                        // unchanged.
                        if (eol == "CR")
                            l = s.Value.Replace(Environment.NewLine, "\r");
                        else if (eol == "LF")
                            l = s.Value.Replace(Environment.NewLine, "\n");
                        // One entry per castable goo item; a single item may itself span several
                        // lines.
                        lines.Add(l);
                    }
                }

                // Nothing to convert into an asset
                if (lines.Count <= 0)
                    return null;

                var stream = new System.IO.MemoryStream();
                var sw = new StreamWriter(stream, encoding);

                // Each line ends with the chosen line ending.
                var nl = eol == "CR" ? "\r" : eol == "LF" ? "\n" : "\r\n";
                // Terminators are only added when missing. With LF, ["x", "y\n"] is written as
                // "x\ny\n".
                for (int i = 0, n = lines.Count; i < n; i++)
                {
                    var l = lines[i];
                    if (!l.EndsWith(nl)) l += nl;
                    sw.Write(l);
                }
                sw.Flush();

                var asset = AssetTypedFactory.CreateAsset(stream, contentType, fileExtension);
                AssetTypedFactory.Release(asset);
                return asset;
            }

            // Creation from bitmap
            else if (ExportUtilities.IsImageFileFormat(format))
            {
                // Fetch quality level
                var quality = 100;
                int q;
                // QualityLevel must parse as an integer from 1 to 100, otherwise 100 stays. For
                // example, "85" gives 85, while "0" or "abc" give 100.
                if (options.HasProperty("QualityLevel") && int.TryParse(options.GetPropertyValueAsString("QualityLevel"), out q) && q > 0 && q <= 100)
                    quality = q;

                // Get the bitmap to export
                Bitmap bitmap = null;
                foreach (var goo in goos)
                {
                    // As in the file-type overload, the first non-null bitmap wins.
                    if (goo.CastTo<Bitmap>(out bitmap) && bitmap != null)
                        break;
                }

                // Nothing to convert into an asset
                if (bitmap == null)
                    return null;

                // Empty image nothing to convert into an asset
                if (bitmap.Width == 0 || bitmap.Height == 0)
                    return null;

                var asset = AssetTypedFactory.CreateAssetBitmap(bitmap, contentType, fileExtension, quality);
                AssetTypedFactory.Release(asset);
                return asset;
            }

            // Creation from streams
            else if (ExportUtilities.IsDocumentFileFormat(format) || ExportUtilities.IsStreamFileFormat(format))
            {
                // Fetch content type
                if (ExportUtilities.IsStreamFileFormat(format))
                    contentType = options.GetPropertyValueAsString("ContentType");

                // For stream formats the ContentType option has already replaced the content type
                // derived from the extension.
                Stream stream = null;
                foreach (var goo in goos)
                {
                    if (goo.CastTo<Stream>(out stream) && stream != null)
                        break;
                }

                // Alternative stream from string
                if (stream == null)
                {
                    // Only stream formats fall back to text; a document format without a stream
                    // item yields null.
                    if (ExportUtilities.IsStreamFileFormat(format))
                    {
                        string str = null;
                        foreach (var goo in goos)
                        {
                            if (goo.CastTo<string>(out str) && str != null)
                            {
                                // The first non-null string is encoded as UTF-8 bytes; GetBytes
                                // adds no byte order mark, and the new stream starts at position
                                // 0.
                                stream = new MemoryStream(Encoding.UTF8.GetBytes(str));
                                break;
                            }
                        }
                    }

                    // Nothing to convert into an asset
                    if (stream == null)
                        return null;
                }

                var asset = AssetTypedFactory.CreateAsset(stream, contentType, fileExtension);
                AssetTypedFactory.Release(asset);
                return asset;
            }

            // Reached when the format falls into none of the four categories.
            return null;
        }

        /// <summary>
        /// True exactly for the four categories that ExportData can handle.
        /// </summary>
        public override bool IsSupported(ExportFormat format)
        {
            if (ExportUtilities.IsImageFileFormat(format))
                return true;
            else if (ExportUtilities.IsTextFileFormat(format))
                return true;
            else if (ExportUtilities.IsDocumentFileFormat(format))
                return true;
            else if (ExportUtilities.IsStreamFileFormat(format))
                return true;
            return false;
        }
    }
}
