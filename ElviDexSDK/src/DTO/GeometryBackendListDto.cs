/*
 * Binds the service's JSON listing to two typed lists through Newtonsoft.Json attributes, one
 * entry type for files and one for sdTF items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    /// <summary>
    /// Listing of stored files and sdTF items; a list the service omits stays null.
    /// </summary>
    public class GeometryBackendListDto
    {
        [JsonProperty("file")]
        public List<GeometryBackendListFileDto> File { get; set; }

        /// <summary>
        /// The attribute fixes the JSON key as sdtf, whatever the casing of the C# name.
        /// </summary>
        [JsonProperty("sdtf")]
        public List<GeometryBackendListSdtfDto> SdTF { get; set; }
    }

    public class GeometryBackendListFileDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("parameterId")] public string ParameterId { get; set; }
        /// <summary>
        /// Size is a non-nullable int, so an omitted size reads as zero and one beyond int range
        /// fails to deserialize.
        /// </summary>
        [JsonProperty("size")] public int Size { get; set; }
    }

    public class GeometryBackendListSdtfDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("namespace")] public string Namespace { get; set; }
        [JsonProperty("size")] public int Size { get; set; }
    }
}
