using System;
using System.Threading.Tasks;
using ElviDex.SDK.Stargate.Dto;

namespace ElviDex.SDK.Stargate
{
    /// <summary>
    /// A desktop client of the Stargate service, which sends it commands
    /// </summary>
    public interface IStargateClient : IDisposable
    {
        /// <summary>
        /// Raised when the connection ends
        /// </summary>
        event EventHandler<StargateEventArgs> OnDisconnect;

        /// <summary>
        /// Raised when a command fails or the connection breaks
        /// </summary>
        event EventHandler<StargateEventArgs> OnError;

        /// <summary>
        /// Raised for each message received
        /// </summary>
        event EventHandler<StargateEventArgs> OnMessageReceived;

        /// <summary>
        /// Connects with the access token of the sign-in.
        /// </summary>
        Task InitAsync();

        /// <summary>
        /// Registers this client; gives its id.
        /// </summary>
        Task<RegisterReplyDto> RegisterAsync(string clientName, string clientVersion, string hostOs, string hostName, string userName);

        /// <summary>
        /// Answers each command of kind <typeparamref name="T"/> through the handler that <paramref name="container"/>
        /// gives for the handler interface that <typeparamref name="T"/> names.
        /// </summary>
        void AddCommand<T>(IServiceProvider container);
    }
}
