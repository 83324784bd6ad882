using System.IO;

namespace ElviDex.Public.SdDtf.Reader
{
    /// <summary>
    /// Reads sdTF assets
    /// </summary>
    public interface ISdDtfReader
    {
        /// <summary>
        /// Reads the sdTF JSON document of the stream, with its embedded buffers
        /// </summary>
        ISdDtfAsset Read(Stream stream);
    }
}
