using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ElviDex.SDK.PlatformBackend;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The body of a query: each filter is a list of conditions joined by "and" / "or" ("and" binds
    /// first); the filters are joined by "and" if Match is "all", else by "or".
    /// </summary>
    public class QueryBodyDto
    {
        [JsonProperty("limit")] public int Limit { get; set; }
        [JsonProperty("offset")] public int? Offset { get; set; }
        [JsonProperty("match")] public string Match { get; set; }
        [JsonProperty("filters")] public List<List<object>> Filters { get; set; }
        [JsonProperty("sorters")] public List<Sorter> Sorters { get; set; }
        [JsonProperty("embed")] public List<string> Embed { get; set; }

        internal static QueryBodyDto Create<T>(int limit, bool matchAll, int? offset,
            IEnumerable<IFilterQueryCollection<T>> filters, IEnumerable<Sorter> sorters, IEnumerable<string> embed)
            => new QueryBodyDto
            {
                Limit = limit,
                Offset = offset,
                Match = matchAll ? "all" : "any",
                Filters = filters?.Select(f => f.Terms).ToList(),
                Sorters = sorters?.ToList(),
                Embed = embed?.ToList()
            };
    }
}
