/*
 * Wraps a type name; the writer merges hints that share this name.
 */
namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfTypeHint : ISdDtfTypeHint
    {
        public SdDtfTypeHint(string name)
        {
            Name = name;
        }

        /// <inheritdoc/>
        public string Name { get; }
    }
}
