namespace ElviDex.Public.Export
{
    /// <summary>
    /// Base of exporters: which formats they support
    /// </summary>
    public abstract class ExportBase
    {
        protected ExportBase(IExportUtilities exportUtilities)
        {
            ExportUtilities = exportUtilities;
        }

        /// <summary>
        /// For classifying export formats
        /// </summary>
        protected IExportUtilities ExportUtilities { get; private set; }

        /// <summary>
        /// Indicates whether the exporter is able to export the given format
        /// </summary>
        public abstract bool IsSupported(ExportFormat format);

        /// <summary>
        /// Indicates whether the exporter is able to export the format of the given file ending
        /// </summary>
        public bool IsSupported(string fileEnding)
        {
            return IsSupported(ExportUtilities.GuessFormatFromFileEnding(fileEnding));
        }
    }
}
