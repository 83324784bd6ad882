using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace ElviDex.SDK.Util
{
    /// <summary>
    /// Enum helpers
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The value of the member's <see cref="EnumMemberAttribute"/>, else its name
        /// </summary>
        public static string GetEnumMemberValue(this Enum value)
            => value.GetType().GetField(value.ToString()).GetCustomAttribute<EnumMemberAttribute>()?.Value ?? value.ToString();
    }
}
