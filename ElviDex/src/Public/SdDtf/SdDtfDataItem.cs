/*
 * Holds one value either as a plain JSON value or through an accessor, fixed at construction. The
 * factory sets one of the two and leaves the other null.
 */
namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfDataItem : ISdDtfDataItem
    {
        public SdDtfDataItem(object value, ISdDtfAccessor accessor, ISdDtfTypeHint typeHint, ISdDtfAttributes attributes)
        {
            Value = value;
            Accessor = accessor;
            TypeHint = typeHint;
            Attributes = attributes;
        }

        /// <inheritdoc/>
        public ISdDtfTypeHint TypeHint { get; }

        /// <inheritdoc/>
        public object Value { get; }

        /// <inheritdoc/>
        public ISdDtfAccessor Accessor { get; }

        /// <inheritdoc/>
        public ISdDtfAttributes Attributes { get; }
    }
}
