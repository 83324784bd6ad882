using ElviDex.SDK.Stargate.Client.Interfaces;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// The Stargate command "Status": this client's state
    /// </summary>
    public interface IStatusCommand : IStargateCommand<IStatusCommandHandler>
    {
    }
}
