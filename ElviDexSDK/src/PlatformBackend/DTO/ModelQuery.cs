/*
 * Lists the fields a model query can filter on; Queriable takes each JsonProperty name as the
 * field it sends.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The fields a model query can filter on
    /// </summary>
    public class ModelQuery
    {
        [JsonProperty("deleted_at")] public string DeletedAt { get; set; }
        [JsonProperty("status")] public string Status { get; set; }
        /// <summary>
        /// Property reads only the attribute, so x =&gt; x.Bookmarked puts the field "bookmarked"
        /// in the filter whatever the property holds.
        /// </summary>
        [JsonProperty("bookmarked")] public bool Bookmarked { get; set; }
        [JsonProperty("organization_id")] public string OrganizationId { get; set; }
        [JsonProperty("visibility")] public string Visibility { get; set; }
        [JsonProperty("user_id")] public string UserId { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("slug")] public string Slug { get; set; }
    }
}
