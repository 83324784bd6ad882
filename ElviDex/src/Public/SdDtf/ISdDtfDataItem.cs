namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// One value of an sdTF data tree: a plain JSON value, or an object in a buffer reached through its accessor
    /// </summary>
    public interface ISdDtfDataItem
    {
        ISdDtfTypeHint TypeHint { get; }
        /// <summary>
        /// The plain JSON value (number, boolean, string or JSON object), or null
        /// </summary>
        object Value { get; }
        /// <summary>
        /// The accessor of a value that sits in a buffer, or null
        /// </summary>
        ISdDtfAccessor Accessor { get; }
        ISdDtfAttributes Attributes { get; }
    }
}
