/*
 * Repeats the four component identity fields instead of inheriting them, and adds warning and
 * error text lists; a change to identity fields has to be made here and in the warning variant by
 * hand.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationComponentErrorDto
    {
        [JsonProperty("instance")] public string Instance { get; set; }
        [JsonProperty("component")] public string Component { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("nick_name")] public string NickName { get; set; }
        [JsonProperty("warnings")] public List<string> Warnings { get; set; }
        [JsonProperty("errors")] public List<string> Errors { get; set; }
    }
}
