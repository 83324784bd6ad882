using System;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// The outcome of one file upload
    /// </summary>
    public interface IFileUploadResult
    {
        /// <summary>
        /// Id of the parameter the file is for
        /// </summary>
        string? ParameterId { get; set; }

        /// <summary>
        /// Id of the uploaded file on the geometry backend
        /// </summary>
        string FileId { get; set; }

        /// <summary>
        /// <c>true</c> if the upload succeeded
        /// </summary>
        bool Success { get; set; }

        /// <summary>
        /// The error of a failed upload
        /// </summary>
        Exception Exception { get; set; }
    }
}
