using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ElviDex.Public.Misc
{
    /// <summary>
    /// Builds the properties of viewer objects (animations, animation events) from their JSON form
    /// </summary>
    public class SdPropertyFactory
    {
        /// <summary>
        /// Copies of the properties of the JSON object, in their order
        /// </summary>
        public IList<JProperty> PropertyList(JObject jObject)
        {
            return jObject.Properties().Select(p => (JProperty)p.DeepClone()).ToList();
        }
    }
}
