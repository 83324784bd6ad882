/*
 * Matches the error variant minus its errors list: the four identity strings plus a warnings list,
 * which stays null when the key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationComponentWarningDto
    {
        [JsonProperty("instance")] public string Instance { get; set; }
        [JsonProperty("component")] public string Component { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("nick_name")] public string NickName { get; set; }
        [JsonProperty("warnings")] public List<string> Warnings { get; set; }
    }
}
