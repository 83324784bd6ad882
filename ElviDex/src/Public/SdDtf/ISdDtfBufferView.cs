namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// A range of a buffer holding content of one type, such as "model/vnd.3dm"
    /// </summary>
    public interface ISdDtfBufferView
    {
        ISdDtfBuffer Buffer { get; }
        long ByteOffset { get; }
        long ByteLength { get; set; }
        string ContentType { get; }
        /// <summary>
        /// The encoding of the content (e.g. "gzip"), or null
        /// </summary>
        string ContentEncoding { get; }
        string Name { get; }
    }
}
