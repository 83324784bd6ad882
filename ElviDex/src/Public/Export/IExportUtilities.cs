namespace ElviDex.Public.Export
{
    /// <summary>
    /// Classifies export formats
    /// </summary>
    public interface IExportUtilities
    {
        /// <summary>
        /// The format of a file ending, name or path; <see cref="ExportFormat.FormatUNKNOWN"/> for an unknown ending
        /// </summary>
        ExportFormat GuessFormatFromFileEnding(string fileEnding);
        bool IsTextFileFormat(ExportFormat format);
        bool IsImageFileFormat(ExportFormat format);
        bool IsDocumentFileFormat(ExportFormat format);
        bool IsStreamFileFormat(ExportFormat format);
    }
}
