using System.Collections.Generic;

namespace ElviDex.Common.Assets
{
    /// <inheritdoc/>
    public class AssetUtilitiesSingleton : IAssetUtilities
    {
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>
        {
            { "png", "image/png" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "gif", "image/gif" },
            { "bmp", "image/bmp" }, { "tif", "image/tiff" }, { "tiff", "image/tiff" }, { "svg", "image/svg+xml" },
            { "txt", "text/plain" }, { "csv", "text/csv" }, { "html", "text/html" }, { "xml", "application/xml" },
            { "json", "application/json" }, { "pdf", "application/pdf" }, { "zip", "application/zip" },
            { "3dm", "model/vnd.3dm" }, { "sdtf", "model/vnd.sdtf+json" }, { "gltf", "model/gltf+json" },
            { "glb", "model/gltf-binary" }, { "stl", "model/stl" }, { "obj", "model/obj" },
            { "dxf", "application/dxf" }, { "dwg", "application/acad" },
        };

        /// <inheritdoc/>
        public string ContentTypeFromFileName(string fileName, string defaultContentType = "application/octet-stream")
        {
            fileName = fileName ?? "";
            var ending = fileName.Substring(fileName.LastIndexOf('.') + 1).ToLowerInvariant();
            return ContentTypes.TryGetValue(ending, out var contentType) ? contentType : defaultContentType;
        }
    }
}
