/*
 * Keeps a fixed URI and replaceable data; the Rhino buffer view rewrites Data after each added
 * object.
 */
namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfBuffer : ISdDtfBuffer
    {
        public SdDtfBuffer(string uri)
        {
            Uri = uri;
        }

        /// <inheritdoc/>
        public byte[] Data { get; set; }

        /// <inheritdoc/>
        public string Uri { get; }
    }
}
