using ElviDex.SDK.Stargate.Client.Interfaces;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// The Stargate command "PrepareModel": opens the model's session and tells what this client can get and bake for it
    /// </summary>
    public interface IPrepareModelCommand : IStargateCommand<IPrepareModelCommandHandler>
    {
    }
}
