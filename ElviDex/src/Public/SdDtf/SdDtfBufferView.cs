/*
 * Describes a range of a buffer with its content type, encoding and name, all fixed except
 * ByteLength. ByteLength is settable so the Rhino buffer view can keep it equal to the buffer's
 * data length as objects are added.
 */
namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfBufferView : ISdDtfBufferView
    {
        public SdDtfBufferView(ISdDtfBuffer buffer, long byteOffset, long byteLength, string contentType, string contentEncoding, string name)
        {
            Buffer = buffer;
            ByteOffset = byteOffset;
            ByteLength = byteLength;
            ContentType = contentType;
            ContentEncoding = contentEncoding;
            Name = name;
        }

        /// <inheritdoc/>
        public ISdDtfBuffer Buffer { get; }

        /// <inheritdoc/>
        public long ByteOffset { get; }

        /// <inheritdoc/>
        public long ByteLength { get; set; }

        /// <inheritdoc/>
        public string ContentType { get; }

        /// <inheritdoc/>
        public string ContentEncoding { get; }

        /// <inheritdoc/>
        public string Name { get; }
    }
}
