using System;

namespace ElviDex.SDK.Stargate
{
    /// <summary>
    /// A desktop client of the Stargate service, which sends it commands
    /// </summary>
    public interface IStargateClient : IDisposable
    {
    }
}
