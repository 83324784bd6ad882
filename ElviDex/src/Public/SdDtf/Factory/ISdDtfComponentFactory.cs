namespace ElviDex.Public.SdDtf.Factory
{
    /// <summary>
    /// Creates the components of an sdTF asset
    /// </summary>
    public interface ISdDtfComponentFactory
    {
        ISdDtfAsset CreateAsset();
        ISdDtfChunk CreateChunk(string name, ISdDtfAttributes attributes);
        ISdDtfNode CreateNode(string name, ISdDtfAttributes attributes);
        /// <summary>
        /// An item holding a plain JSON value
        /// </summary>
        ISdDtfDataItem CreateValueDataItem(object value, ISdDtfTypeHint typeHint, ISdDtfAttributes attributes);
        /// <summary>
        /// An item whose value sits in a buffer, reached through the accessor
        /// </summary>
        ISdDtfDataItem CreateDataItem(ISdDtfAccessor accessor, ISdDtfTypeHint typeHint, ISdDtfAttributes attributes);
        ISdDtfTypeHint CreateTypeHint(string name);
        ISdDtfAttributes CreateAttributes();
        ISdDtfAccessor CreateAccessor(ISdDtfBufferView bufferView, string id);
        /// <summary>
        /// A buffer at the URI, or (with a null URI) one whose data is embedded in the asset
        /// </summary>
        ISdDtfBuffer CreateBuffer(string uri);
        ISdDtfBufferView CreateBufferView(ISdDtfBuffer buffer, long byteOffset, long byteLength, string contentType, string contentEncoding, string name);
    }
}
