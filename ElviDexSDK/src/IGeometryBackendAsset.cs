using System.IO;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// An asset of an output or export on the geometry backend
    /// </summary>
    public interface IGeometryBackendAsset
    {
        /// <summary>
        /// Size in bytes
        /// </summary>
        int Size { get; }

        /// <summary>
        /// Format, e.g. "sdtf"
        /// </summary>
        string Format { get; }

        /// <summary>
        /// Content type
        /// </summary>
        string ContentType { get; }

        /// <summary>
        /// File name of an export asset
        /// </summary>
        string Filename { get; }

        /// <summary>
        /// Id of the output, for output assets
        /// </summary>
        string OutputId { get; }

        /// <summary>
        /// Id of the export, for export assets
        /// </summary>
        string ExportId { get; }

        /// <summary>
        /// Downloads the asset.
        /// </summary>
        Task<Stream> GetStream();
    }
}
