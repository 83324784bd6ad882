using System.Collections.Generic;
using ElviDex.SDK.Util;
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// Sorts query results by a field.
    /// </summary>
    public class Sorter
    {
        [JsonProperty("field")] public string Field { get; private set; }
        [JsonProperty("order")] public string Order { get; private set; }

        /// <summary>
        /// A sorter by the field in the order.
        /// </summary>
        public static Sorter Create(SorterType type, SortOrder order)
            => new Sorter { Field = type.GetEnumMemberValue(), Order = order.GetEnumMemberValue() };

        /// <summary>
        /// A list holding this sorter
        /// </summary>
        public List<Sorter> ToList() => new List<Sorter> { this };
    }
}
