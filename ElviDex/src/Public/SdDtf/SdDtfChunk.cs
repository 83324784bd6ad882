/*
 * A node that marks the root of a data tree; it adds no members.
 */
namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc cref="ISdDtfChunk"/>
    public class SdDtfChunk : SdDtfNode, ISdDtfChunk
    {
        public SdDtfChunk(string name, ISdDtfAttributes attributes) : base(name, attributes)
        {
        }
    }
}
