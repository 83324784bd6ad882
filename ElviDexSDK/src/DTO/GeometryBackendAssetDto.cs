/*
 * Describes assets under two keys: file, a map from string keys to id and href pairs, and sdtf, a
 * list of the same pair type; both stay null when absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendAssetDto
    {
        [JsonProperty("file")]
        public Dictionary<string, GeometryBackendAssetDefinitionDto> File { get; set; }

        [JsonProperty("sdtf")]
        public List<GeometryBackendAssetDefinitionDto> Sdtf { get; set; }
    }

    public class GeometryBackendAssetDefinitionDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("href")] public string Href { get; set; }
    }
}
