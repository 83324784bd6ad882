using System;
using System.Globalization;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// Reading of the platform's ISO 8601 time stamps
    /// </summary>
    public static class DateExtensions
    {
        /// <summary>
        /// The time stamp as UTC time, or null for an empty one
        /// </summary>
        public static DateTime? ToDateTime(this string timestamp)
            => string.IsNullOrEmpty(timestamp)
                ? (DateTime?)null
                : DateTime.Parse(timestamp, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
    }
}
