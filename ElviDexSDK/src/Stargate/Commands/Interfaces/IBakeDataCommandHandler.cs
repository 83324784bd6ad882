using ElviDex.SDK.Stargate.Client.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;

namespace ElviDex.SDK.Stargate.Commands.Interfaces
{
    /// <summary>
    /// Answers the command <see cref="IBakeDataCommand"/>
    /// </summary>
    public interface IBakeDataCommandHandler : IStargateCommandHandler<BakeDataCommandDto, BakeDataReplyDto>
    {
    }
}
