namespace ElviDex.Common.Assets
{
    /// <summary>
    /// Hashing helpers
    /// </summary>
    public interface IHashingUtilities
    {
        /// <summary>
        /// MD5 hash of the UTF-8 bytes of the text, as lower-case hex
        /// </summary>
        string CalculateMD5Hash(string input);
    }
}
