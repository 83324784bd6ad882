/*
 * A viewer animation holding the given JSON properties, with storage and JSON output supplied by
 * SdPropertyObject.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ElviDex.Public.Misc
{
    /// <inheritdoc/>
    public class SdAnimation : SdPropertyObject, ISdAnimation
    {
        public SdAnimation(IEnumerable<JProperty> properties) : base(properties)
        {
        }
    }
}
