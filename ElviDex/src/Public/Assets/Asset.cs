using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace ElviDex.Public.Assets
{
    /// <inheritdoc/>
    public class Asset : IAsset
    {
        public Asset(Stream stream, string contentType, string fileExtension)
        {
            ContentType = contentType;
            FileExtension = fileExtension;
            using (var copy = new MemoryStream())
            {
                if (stream.CanSeek)
                    stream.Seek(0, SeekOrigin.Begin);
                stream.CopyTo(copy);
                Data = copy.ToArray();
            }
        }

        public Asset(Bitmap bitmap, string contentType, string fileExtension, int quality)
        {
            ContentType = contentType;
            FileExtension = fileExtension;
            var codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.MimeType == contentType)
                ?? ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Png.Guid);
            using (var stream = new MemoryStream())
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                bitmap.Save(stream, codec, codec.FormatID == ImageFormat.Jpeg.Guid ? parameters : null);
                Data = stream.ToArray();
            }
        }

        /// <inheritdoc/>
        public string ContentType { get; }

        /// <inheritdoc/>
        public string FileExtension { get; }

        /// <inheritdoc/>
        public byte[] Data { get; }
    }
}
