using System;

namespace ElviDex.Public.Export
{
    /// <inheritdoc/>
    public class ExportUtilitiesSingleton : IExportUtilities
    {
        /// <inheritdoc/>
        public ExportFormat GuessFormatFromFileEnding(string fileEnding)
        {
            fileEnding = fileEnding ?? "";
            var ending = fileEnding.Substring(fileEnding.LastIndexOf('.') + 1).ToUpperInvariant();
            if (ending == "JPEG" || ending == "TIFF")
                ending = ending.Remove(3);
            return Enum.TryParse("Format" + ending, false, out ExportFormat format) && Enum.IsDefined(typeof(ExportFormat), format)
                ? format : ExportFormat.FormatUNKNOWN;
        }

        /// <inheritdoc/>
        public bool IsTextFileFormat(ExportFormat format)
        {
            return format == ExportFormat.FormatTXT || format == ExportFormat.FormatCSV || format == ExportFormat.FormatJSON || format == ExportFormat.FormatXML;
        }

        /// <inheritdoc/>
        public bool IsImageFileFormat(ExportFormat format)
        {
            return format == ExportFormat.FormatPNG || format == ExportFormat.FormatJPG || format == ExportFormat.FormatBMP || format == ExportFormat.FormatGIF || format == ExportFormat.FormatTIF;
        }

        /// <inheritdoc/>
        public bool IsDocumentFileFormat(ExportFormat format)
        {
            return format == ExportFormat.FormatPDF;
        }

        /// <inheritdoc/>
        public bool IsStreamFileFormat(ExportFormat format)
        {
            return format == ExportFormat.FormatBIN;
        }
    }
}
