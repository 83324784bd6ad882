namespace ElviDex.SDK
{
    /// <summary>
    /// Settings of the SDK
    /// </summary>
    public interface ISdkEnvironment
    {
        /// <summary>
        /// The address of the ElviDex platform
        /// </summary>
        string PlatformUrl { get; }
    }
}
