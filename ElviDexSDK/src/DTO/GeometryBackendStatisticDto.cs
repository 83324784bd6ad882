/*
 * Maps usage statistics in which every field is nullable: CompTime and RequestTime are long,
 * counts and sizes int, and lastsession and lastview raw strings. An absent key therefore stays
 * null, unlike the int-based analytics records where it reads as zero.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendStatisticDto
    {
        [JsonProperty("comptime")] public long? CompTime { get; set; }
        [JsonProperty("lastsession")] public string LastSession { get; set; }
        [JsonProperty("lastview")] public string LastView { get; set; }
        [JsonProperty("memUsage")] public int? MemUsage { get; set; }
        [JsonProperty("numcomp")] public int? NumComp { get; set; }
        [JsonProperty("numsessions")] public int? NumSessions { get; set; }
        [JsonProperty("requesttime")] public long? RequestTime { get; set; }
        [JsonProperty("size")] public int? Size { get; set; }
    }
}
