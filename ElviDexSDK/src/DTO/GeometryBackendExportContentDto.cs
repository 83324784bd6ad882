/*
 * Maps one export content entry: a link, an integer size, a format and a content type; a missing
 * size reads as zero.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendExportContentDto
    {
        [JsonProperty("href")] public string Href { get; set; }
        [JsonProperty("size")] public int Size { get; set; }
        [JsonProperty("format")] public string Format { get; set; }
        [JsonProperty("contentType")] public string ContentType { get; set; }
    }
}
