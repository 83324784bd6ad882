namespace ElviDex.Public.InstanceInfo
{
    /// <summary>
    /// What kind of instance the code runs in
    /// </summary>
    public interface IInstanceInfoPublic
    {
        /// <summary>
        /// True in a headless ElviDex worker, which neither downloads nor shows anything
        /// </summary>
        bool RunningInHeadlessElviDexWorkerMode { get; }
    }
}
