using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ElviDex.Public.Misc
{
    /// <summary>
    /// A viewer object defined by its JSON properties
    /// </summary>
    public abstract class SdPropertyObject
    {
        private static readonly SdPropertyFactory Factory = new SdPropertyFactory();

        protected SdPropertyObject(IEnumerable<JProperty> properties)
        {
            Properties = properties.ToList();
        }

        private List<JProperty> Properties { get; }

        public SdPropertyFactory PropertyFactory => Factory;

        /// <summary>
        /// A new JSON object holding copies of the properties
        /// </summary>
        public JObject ToJObject()
        {
            return new JObject(Properties.Select(p => p.DeepClone()));
        }
    }
}
