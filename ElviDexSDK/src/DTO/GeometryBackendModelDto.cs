/*
 * Maps a model record of string fields plus a status enum read from the stat key; most properties
 * rename lowercase or underscored keys, for example org_id to OrganizationId and user_id to
 * UserId.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendModelDto
    {
        /// <summary>
        /// backlinkurl and createdate map to BacklinkUrl and CreateDate; the date stays an unparsed
        /// string.
        /// </summary>
        [JsonProperty("backlinkurl")] public string BacklinkUrl { get; set; }
        [JsonProperty("createdate")] public string CreateDate { get; set; }
        [JsonProperty("documentid")] public string DocumentId { get; set; }
        [JsonProperty("filename")] public string Filename { get; set; }
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("id2")] public string Id2 { get; set; }
        [JsonProperty("msg")] public string Msg { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("org_id")] public string OrganizationId { get; set; }
        /// <summary>
        /// Status is non-nullable, so a record without a stat key leaves the enum's zero value.
        /// </summary>
        [JsonProperty("stat")] public ModelStatusEnum Status { get; set; }
        [JsonProperty("user_id")] public string UserId { get; set; }
        [JsonProperty("webhook_url")] public string WebhookUrl { get; set; }
        [JsonProperty("webhook_token")] public string WebhookToken { get; set; }
    }
}
