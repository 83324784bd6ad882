/*
 * Holds a value together with its attribute dictionary, so one goo can carry both. Unwrapping in
 * GhCastingSingleton follows Object to reach the value.
 */
using System.Collections.Generic;
using ElviDex.Common.Attributes;

namespace ElviDex.Public.Grasshopper.Attributes
{
    /// <inheritdoc/>
    public class SdGhObjectAttributes : SdObjectAttributes, ISdGhObjectAttributes
    {
        public SdGhObjectAttributes(object obj, IDictionary<string, object> attributes) : base(attributes)
        {
            Object = obj;
        }

        /// <inheritdoc/>
        public object Object { get; }
    }
}
