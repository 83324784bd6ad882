/*
 * Maps one output content entry, including nested transformation lists and free-form data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendOutputContentDto
    {
        [JsonProperty("href")] public string Href { get; set; }
        [JsonProperty("size")] public int Size { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("transformations")] public List<List<double>> Transformations { get; set; }
        [JsonProperty("format")] public string Format { get; set; }
        /// <summary>
        /// Typed as object, so Newtonsoft stores JSON objects and arrays as JObject and JArray and
        /// scalars as plain values; callers must cast.
        /// </summary>
        [JsonProperty("data")] public object Data { get; set; }
        [JsonProperty("contentType")] public string ContentType { get; set; }
    }
}
