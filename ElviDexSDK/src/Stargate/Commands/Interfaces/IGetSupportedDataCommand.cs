using ElviDex.SDK.Stargate.Client.Interfaces;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// The Stargate command "GetSupportedData": the data types this client can bake and get
    /// </summary>
    public interface IGetSupportedDataCommand : IStargateCommand<IGetSupportedDataCommandHandler>
    {
    }
}
