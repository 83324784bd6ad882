using System.Runtime.Serialization;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// Visibility values of query filters; "shared_with_me" and "collaborator" match what is shared
    /// with the signed-in user.
    /// </summary>
    public enum VisibilityFilterEnum
    {
        [EnumMember(Value = "public")] Public,
        [EnumMember(Value = "private")] Private,
        [EnumMember(Value = "unlisted")] Unlisted,
        [EnumMember(Value = "organization")] Organization,
        [EnumMember(Value = "shared_with_me")] SharedWithMe,
        [EnumMember(Value = "collaborator")] Collaborator
    }
}
