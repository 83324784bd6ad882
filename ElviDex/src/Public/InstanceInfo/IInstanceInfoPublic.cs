namespace ElviDex.Public.InstanceInfo
{
    /// <summary>
    /// What kind of instance the code runs in
    /// </summary>
    public interface IInstanceInfoPublic
    {
        /// <summary>
        /// True in a headless ElviDex worker, which downloads no texture images
        /// </summary>
        bool RunningInHeadlessElviDexWorkerMode { get; }
    }
}
