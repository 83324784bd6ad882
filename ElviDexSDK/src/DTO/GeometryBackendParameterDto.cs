using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// The definition of a model parameter. For numbers Min and Max bound the value, for strings Max is
    /// the character limit.
    /// </summary>
    public class GeometryBackendParameterDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("type")] public ParameterTypeEnum Type { get; set; }
        [JsonProperty("defval")] public string Defval { get; set; }
        [JsonProperty("min")] public decimal? Min { get; set; }
        [JsonProperty("max")] public decimal? Max { get; set; }
        [JsonProperty("decimalplaces")] public int? DecimalPlaces { get; set; }
        [JsonProperty("choices")] public List<string> Choices { get; set; }
        [JsonProperty("hidden")] public bool Hidden { get; set; }
        [JsonProperty("order")] public int? Order { get; set; }
    }
}
