namespace ElviDex.Common.Assets
{
    /// <summary>
    /// Asset helpers
    /// </summary>
    public interface IAssetUtilities
    {
        /// <summary>
        /// The content type of a file name, path or file ending (with or without the dot);
        /// <paramref name="defaultContentType"/> for an unknown ending
        /// </summary>
        string ContentTypeFromFileName(string fileName, string defaultContentType = "application/octet-stream");
    }
}
