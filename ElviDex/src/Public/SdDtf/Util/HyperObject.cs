/*
 * Pairs an item's object with its converted attributes, both fixed at construction.
 */
using ElviDex.Common.Attributes;

namespace ElviDex.Public.SdDtf.Util
{
    /// <inheritdoc/>
    public class HyperObject : IHyperObject
    {
        public HyperObject(object obj, ISdObjectAttributes attributes)
        {
            Object = obj;
            Attributes = attributes;
        }

        /// <inheritdoc/>
        public object Object { get; }

        /// <inheritdoc/>
        public ISdObjectAttributes Attributes { get; }
    }
}
