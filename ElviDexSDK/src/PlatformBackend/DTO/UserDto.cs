using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// A platform user and the organisation it belongs to, if any
    /// </summary>
    public class UserDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("username")] public string Username { get; set; }
        [JsonProperty("organization")] public OrganizationDto Organization { get; set; }
    }

    /// <summary>
    /// A platform organisation
    /// </summary>
    public class OrganizationDto
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
    }
}
