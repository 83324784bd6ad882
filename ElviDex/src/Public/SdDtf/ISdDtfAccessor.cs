namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// Points at one object inside the content of a buffer view
    /// </summary>
    public interface ISdDtfAccessor
    {
        ISdDtfBufferView BufferView { get; }
        /// <summary>
        /// The id of the object inside the buffer view's content
        /// </summary>
        string Id { get; }
    }
}
