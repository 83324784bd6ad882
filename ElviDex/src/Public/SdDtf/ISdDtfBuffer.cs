namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// Binary data of an asset, embedded (written as a base64 data URI) or at an external URI
    /// </summary>
    public interface ISdDtfBuffer
    {
        /// <summary>
        /// The embedded bytes, or null
        /// </summary>
        byte[] Data { get; set; }
        /// <summary>
        /// The external URI of the data, or null when it is embedded
        /// </summary>
        string Uri { get; }
    }
}
