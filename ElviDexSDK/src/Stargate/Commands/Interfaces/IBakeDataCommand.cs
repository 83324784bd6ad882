using ElviDex.SDK.Stargate.Client.Interfaces;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// The Stargate command "BakeData": computes a model output and bakes one of its chunks
    /// </summary>
    public interface IBakeDataCommand : IStargateCommand<IBakeDataCommandHandler>
    {
    }
}
