using ElviDex.Common.Attributes;

namespace ElviDex.Public.SdDtf.Util
{
    /// <summary>
    /// The object of an sdTF item with its attributes
    /// </summary>
    public interface IHyperObject
    {
        /// <summary>
        /// Rhino geometry read from its buffer, or the plain value
        /// </summary>
        object Object { get; }
        ISdObjectAttributes Attributes { get; }
    }
}
