using System.Threading.Tasks;

namespace ElviDex.SDK.Stargate.Client.Interfaces
{
    /// <summary>
    /// Answers the data of one Stargate command with its reply
    /// </summary>
    public interface IStargateCommandHandler<TCommand, TReply>
    {
        /// <summary>
        /// The reply to the command's data
        /// </summary>
        Task<TReply> Handle(TCommand data);
    }
}
