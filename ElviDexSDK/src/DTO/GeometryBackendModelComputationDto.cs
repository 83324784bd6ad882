/*
 * Holds one computation record: identifiers, string maps for exports, outputs and params, nested
 * stats and limits, a status, and several timestamps.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelComputationDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        /// <summary>
        /// Timestamp is a long read from key timestamp, whereas the timestamp_fin, timestamp_req,
        /// timestamp_req_iso and timestamp_resp values are kept as unparsed strings.
        /// </summary>
        [JsonProperty("timestamp")] public long Timestamp { get; set; }
        [JsonProperty("compute_request_id")] public string ComputeRequestId { get; set; }
        [JsonProperty("exports")] public Dictionary<string, string> Exports { get; set; }
        [JsonProperty("outputs")] public Dictionary<string, string> Outputs { get; set; }
        [JsonProperty("params")] public Dictionary<string, string> Params { get; set; }
        [JsonProperty("stats")] public GeometryBackendModelComputationStatsDto Stats { get; set; }
        /// <summary>
        /// Status is non-nullable, so a reply without a status key leaves the enum's zero value
        /// rather than null.
        /// </summary>
        [JsonProperty("status")] public ModelComputationStatusEnum Status { get; set; }
        [JsonProperty("timestamp_fin")] public string TimestampFin { get; set; }
        [JsonProperty("timestamp_req")] public string TimestampReq { get; set; }
        [JsonProperty("timestamp_req_iso")] public string TimestampReqIso { get; set; }
        [JsonProperty("timestamp_resp")] public string TimestampResp { get; set; }
        [JsonProperty("msg")] public string Message { get; set; }
        [JsonProperty("limits")] public GeometryBackendModelComputationLimitsDto Limits { get; set; }
    }
}
