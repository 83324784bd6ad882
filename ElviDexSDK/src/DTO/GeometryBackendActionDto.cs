/*
 * Maps a JSON object with name, title, href, method and template string keys onto properties; any
 * key absent from the input leaves its property null.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendActionDto
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("href")] public string Href { get; set; }
        [JsonProperty("method")] public string Method { get; set; }
        [JsonProperty("template")] public string Template { get; set; }
    }
}
