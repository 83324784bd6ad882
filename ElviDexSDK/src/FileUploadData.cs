using System.IO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <inheritdoc/>
    public class FileUploadData : IFileUploadData
    {
        /// <inheritdoc/>
        public string Id { get; set; }

        /// <inheritdoc/>
        public Stream Stream { get; set; }

        /// <inheritdoc/>
        public string ContentType { get; set; }

        /// <inheritdoc/>
        public string Filename { get; set; }
    }
}
