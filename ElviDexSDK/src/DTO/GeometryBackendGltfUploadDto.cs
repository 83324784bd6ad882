/*
 * Maps a reply carrying an href and a sceneId string; either stays null if absent.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendGltfUploadDto
    {
        [JsonProperty("href")] public string Href { get; set; }
        [JsonProperty("sceneId")] public string SceneId { get; set; }
    }
}
