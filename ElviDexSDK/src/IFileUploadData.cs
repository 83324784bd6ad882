using System.IO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A file to upload to the geometry backend
    /// </summary>
    public interface IFileUploadData
    {
        /// <summary>
        /// Id of the parameter the file is for
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// The file content
        /// </summary>
        Stream Stream { get; set; }

        /// <summary>
        /// The content type
        /// </summary>
        string ContentType { get; set; }

        /// <summary>
        /// The file name
        /// </summary>
        string Filename { get; set; }
    }
}
