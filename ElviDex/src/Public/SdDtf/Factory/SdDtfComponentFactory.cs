namespace ElviDex.Public.SdDtf.Factory
{
    /// <inheritdoc/>
    public class SdDtfComponentFactory : ISdDtfComponentFactory
    {
        /// <inheritdoc/>
        public ISdDtfAsset CreateAsset() => new SdDtfAsset();

        /// <inheritdoc/>
        public ISdDtfChunk CreateChunk(string name, ISdDtfAttributes attributes) => new SdDtfChunk(name, attributes);

        /// <inheritdoc/>
        public ISdDtfNode CreateNode(string name, ISdDtfAttributes attributes) => new SdDtfNode(name, attributes);

        /// <inheritdoc/>
        public ISdDtfDataItem CreateValueDataItem(object value, ISdDtfTypeHint typeHint, ISdDtfAttributes attributes)
            => new SdDtfDataItem(value, null, typeHint, attributes);

        /// <inheritdoc/>
        public ISdDtfDataItem CreateDataItem(ISdDtfAccessor accessor, ISdDtfTypeHint typeHint, ISdDtfAttributes attributes)
            => new SdDtfDataItem(null, accessor, typeHint, attributes);

        /// <inheritdoc/>
        public ISdDtfTypeHint CreateTypeHint(string name) => new SdDtfTypeHint(name);

        /// <inheritdoc/>
        public ISdDtfAttributes CreateAttributes() => new SdDtfAttributes();

        /// <inheritdoc/>
        public ISdDtfAccessor CreateAccessor(ISdDtfBufferView bufferView, string id) => new SdDtfAccessor(bufferView, id);

        /// <inheritdoc/>
        public ISdDtfBuffer CreateBuffer(string uri) => new SdDtfBuffer(uri);

        /// <inheritdoc/>
        public ISdDtfBufferView CreateBufferView(ISdDtfBuffer buffer, long byteOffset, long byteLength, string contentType, string contentEncoding, string name)
            => new SdDtfBufferView(buffer, byteOffset, byteLength, contentType, contentEncoding, name);
    }
}
