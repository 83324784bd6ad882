namespace ElviDex.Public.Export
{
    /// <summary>
    /// An export format with named options
    /// </summary>
    public interface IExportOptions
    {
        ExportFormat GetExportFormat();
        /// <summary>
        /// The file ending of the format, without the dot
        /// </summary>
        string GetFileExtension();
        bool HasProperty(string name);
        /// <summary>
        /// The value of the option, null if it is not set
        /// </summary>
        string GetPropertyValueAsString(string name);
    }
}
