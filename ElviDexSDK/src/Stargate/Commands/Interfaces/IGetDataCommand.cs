using ElviDex.SDK.Stargate.Client.Interfaces;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// The Stargate command "GetData": writes the selected objects as an sdTF asset for a model parameter
    /// </summary>
    public interface IGetDataCommand : IStargateCommand<IGetDataCommandHandler>
    {
    }
}
