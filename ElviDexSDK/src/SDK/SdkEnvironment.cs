using System;

namespace ElviDex.SDK
{
    /// <summary>
    /// Reads the platform address from the environment variable ELVIDEX_PLATFORM_URL.
    /// </summary>
    public class SdkEnvironment : ISdkEnvironment
    {
        /// <inheritdoc/>
        public string PlatformUrl => Environment.GetEnvironmentVariable("ELVIDEX_PLATFORM_URL")
            ?? throw new InvalidOperationException("The environment variable ELVIDEX_PLATFORM_URL is not set.");
    }
}
