using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// Href is typed int here, unlike the string hrefs elsewhere, so a string href in this object
    /// fails to deserialize.
    /// </summary>
    public class GeometryBackendExportResultDto
    {
        [JsonProperty("msg")] public string Msg { get; set; }
        [JsonProperty("err")] public string Err { get; set; }
        [JsonProperty("href")] public int Href { get; set; }
    }
}
