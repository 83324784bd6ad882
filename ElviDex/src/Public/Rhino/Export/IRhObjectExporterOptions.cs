using ElviDex.Public.Export;

namespace ElviDex.Public.Rhino.Export
{
    /// <summary>
    /// Options of an export of Rhino objects
    /// </summary>
    public interface IRhObjectExporterOptions : IExportOptions
    {
        /// <summary>
        /// The options as Rhino script arguments, "_Name=Value" separated by spaces
        /// </summary>
        string GetOptionsString();
    }
}
