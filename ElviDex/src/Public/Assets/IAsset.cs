namespace ElviDex.Public.Assets
{
    /// <summary>
    /// Data of a file with its content type
    /// </summary>
    public interface IAsset
    {
        string ContentType { get; }
        /// <summary>
        /// The file ending, without the dot
        /// </summary>
        string FileExtension { get; }
        byte[] Data { get; }
    }
}
