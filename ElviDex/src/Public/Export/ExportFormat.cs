namespace ElviDex.Public.Export
{
    /// <summary>
    /// Export formats, named "Format" followed by the file ending
    /// </summary>
    public enum ExportFormat
    {
        FormatUNKNOWN,
        Format3DM,
        FormatTXT,
        FormatCSV,
        FormatJSON,
        FormatXML,
        FormatPNG,
        FormatJPG,
        FormatBMP,
        FormatGIF,
        FormatTIF,
        FormatPDF,
        /// <summary>
        /// Any data; its content type is given by the export options
        /// </summary>
        FormatBIN,
    }
}
