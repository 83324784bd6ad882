/*
 * Holds a buffer view and an object id within its content, both fixed at construction.
 */
namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfAccessor : ISdDtfAccessor
    {
        public SdDtfAccessor(ISdDtfBufferView bufferView, string id)
        {
            BufferView = bufferView;
            Id = id;
        }

        /// <inheritdoc/>
        public ISdDtfBufferView BufferView { get; }

        /// <inheritdoc/>
        public string Id { get; }
    }
}
