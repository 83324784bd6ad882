/*
 * A viewer animation event built from JSON properties; storage and JSON output come from
 * SdPropertyObject.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ElviDex.Public.Misc
{
    /// <inheritdoc/>
    public class SdAnimationEvent : SdPropertyObject, ISdAnimationEvent
    {
        public SdAnimationEvent(IEnumerable<JProperty> properties) : base(properties)
        {
        }
    }
}
