using System;

namespace ElviDex.SDK.GeometryBackend
{
    /// <inheritdoc/>
    public class FileUploadResult : IFileUploadResult
    {
        /// <inheritdoc/>
        public string? ParameterId { get; set; }
        /// <inheritdoc/>
        public string FileId { get; set; }
        /// <inheritdoc/>
        public bool Success { get; set; }
        /// <inheritdoc/>
        public Exception Exception { get; set; }
    }
}
