using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// One result of an export; its href is a link, as hrefs are everywhere else.
    /// </summary>
    public class GeometryBackendExportResultDto
    {
        [JsonProperty("msg")] public string Msg { get; set; }
        [JsonProperty("err")] public string Err { get; set; }
        [JsonProperty("href")] public string Href { get; set; }
    }
}
