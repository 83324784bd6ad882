using ElviDex.SDK.Stargate.Client.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// Answers the command <see cref="IGetDataCommand"/>
    /// </summary>
    public interface IGetDataCommandHandler : IStargateCommandHandler<GetDataCommandDto, GetDataReplyDto>
    {
    }
}
