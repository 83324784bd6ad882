namespace ElviDex.Public.InstanceInfo
{
    /// <summary>
    /// Instance info of the desktop plug-ins, which run with a user: not headless
    /// </summary>
    public class InstanceInfoPublicSingleton : IInstanceInfoPublic
    {
        /// <inheritdoc/>
        public bool RunningInHeadlessElviDexWorkerMode => false;
    }
}
