using System.Drawing;
using System.IO;

namespace ElviDex.Public.Assets
{
    /// <summary>
    /// Creates assets (a Windsor typed factory)
    /// </summary>
    public interface IAssetTypedFactory
    {
        /// <summary>
        /// An asset holding the whole content of the stream
        /// </summary>
        IAsset CreateAsset(Stream stream, string contentType, string fileExtension);
        /// <summary>
        /// An asset holding the bitmap encoded in the content type's image format, JPEG with the quality (1 to 100)
        /// </summary>
        IAsset CreateAssetBitmap(Bitmap bitmap, string contentType, string fileExtension, int quality);
        void Release(IAsset asset);
    }
}
