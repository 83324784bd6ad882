/*
 * Connects to Stargate over a WebSocket, registers this client and answers the commands the
 * service sends. InitAsync must come first: it connects with the sign-in's access token and starts
 * the receive loop. RegisterAsync then waits for that loop to see a "registered" message.
 * AddCommand maps a wire type to a handler that a service provider resolves. The loop passes each
 * "command" to Answer without awaiting it, so handlers can run at the same time. All sends share
 * one semaphore.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ElviDex.SDK.Authentication;
using ElviDex.SDK.Stargate.Client.Interfaces;
using ElviDex.SDK.Stargate.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElviDex.SDK.Stargate
{
    /// <summary>
    /// Stargate client over a WebSocket: JSON messages as in <see cref="StargateMessageDto"/>.
    /// </summary>
    public class StargateClient : IStargateClient
    {
        private readonly string endpoint;
        private readonly IAuthenticationClient authenticationClient;
        /// <summary>
        /// A ClientWebSocket can connect only once, so a new connection needs a new StargateClient.
        /// </summary>
        private readonly ClientWebSocket socket = new ClientWebSocket();
        /// <summary>
        /// Dispose cancels this. That stops pending receive and send calls and tells the receive
        /// loop that the end was asked for, which keeps it from raising OnError and OnDisconnect.
        /// </summary>
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        /// <summary>
        /// With a count of 1 it lets only one SendAsync run at a time, even when RegisterAsync and
        /// several Answer tasks send at once.
        /// </summary>
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1);

        /// <summary>
        /// Command type on the wire to the function answering its data
        /// </summary>
        private readonly ConcurrentDictionary<string, Func<JToken, Task<object>>> commands
            = new ConcurrentDictionary<string, Func<JToken, Task<object>>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// RegisterAsync creates this, and the receive loop completes it on "registered" or fails
        /// it when the loop ends.
        /// </summary>
        private TaskCompletionSource<RegisterReplyDto> registration;

        public StargateClient(string endpoint, IAuthenticationClient authenticationClient)
        {
            this.endpoint = endpoint;
            this.authenticationClient = authenticationClient;
        }

        /// <summary>
        /// Raised when the connection ends
        /// </summary>
        public event EventHandler<StargateEventArgs> OnDisconnect;

        /// <summary>
        /// Raised when a command fails or the connection breaks
        /// </summary>
        public event EventHandler<StargateEventArgs> OnError;

        /// <summary>
        /// Raised for each message received
        /// </summary>
        public event EventHandler<StargateEventArgs> OnMessageReceived;

        /// <summary>
        /// Connects with the access token of the sign-in.
        /// </summary>
        public async Task InitAsync()
        {
            // The header must be set before ConnectAsync. The token is read only here, so a later
            // sign-in does not change this connection.
            socket.Options.SetRequestHeader("Authorization", "Bearer " + authenticationClient.AccessToken);
            await socket.ConnectAsync(new Uri(endpoint), cancellation.Token);
            // The loop runs in the background and is not awaited, so its failures reach OnError
            // and not the caller.
            _ = Task.Run(Receive);
        }

        /// <summary>
        /// Registers this client; gives its id.
        /// </summary>
        public async Task<RegisterReplyDto> RegisterAsync(string clientName, string clientVersion, string hostOs, string hostName, string userName)
        {
            // This is created before the send, so a quick "registered" reply always finds a task
            // to complete. RunContinuationsAsynchronously keeps the awaiting caller off the
            // receive loop's thread.
            registration = new TaskCompletionSource<RegisterReplyDto>(TaskCreationOptions.RunContinuationsAsynchronously);
            await Send(new StargateMessageDto
            {
                Kind = "register",
                Data = JObject.FromObject(new { clientName, clientVersion, hostOs, hostName, userName })
            });
            // Completes when the loop sees "registered", or fails with StargateException if the
            // connection ends first.
            return await registration.Task;
        }

        /// <summary>
        /// Answers each command of kind <typeparamref name="T"/> through the handler that <paramref name="container"/>
        /// gives for the handler interface that <typeparamref name="T"/> names.
        /// </summary>
        public void AddCommand<T>(IServiceProvider container)
        {
            // For T = IBakeDataCommand this gives IBakeDataCommandHandler. Single throws unless T
            // implements IStargateCommand<> exactly once.
            var handlerType = GenericArguments(typeof(T), typeof(IStargateCommand<>))[0];
            // Closes Handle over the handler's command and reply types, for example
            // BakeDataCommandDto and BakeDataReplyDto, so that every entry has the same
            // Func<JToken, Task<object>> shape.
            var handle = typeof(StargateClient).GetMethod(nameof(Handle), BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(GenericArguments(handlerType, typeof(IStargateCommandHandler<,>)))
                .Invoke(null, new object[] { handlerType, container });
            // Drops the leading "I" and the trailing "Command": "IBakeDataCommand" has 16
            // characters, and Substring(1, 16 - 8) gives "BakeData". Adding the same name again
            // replaces the earlier handler.
            commands[typeof(T).Name.Substring(1, typeof(T).Name.Length - "ICommand".Length)] = (Func<JToken, Task<object>>)handle;
        }

        public void Dispose()
        {
            // Cancelling before disposing lets the receive loop end quietly.
            cancellation.Cancel();
            socket.Dispose();
        }

        private static Type[] GenericArguments(Type type, Type genericInterface)
            => type.GetInterfaces().Single(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericInterface).GetGenericArguments();

        private static Func<JToken, Task<object>> Handle<TCommand, TReply>(Type handlerType, IServiceProvider container)
            => async data =>
            {
                // The handler is resolved on each command rather than once in AddCommand, so the
                // container decides its lifetime. A missing handler turns into an error reply.
                var handler = (IStargateCommandHandler<TCommand, TReply>)container.GetService(handlerType)
                    ?? throw new StargateException($"No handler is registered for {handlerType.Name}.");
                return await handler.Handle(data.ToObject<TCommand>());
            };

        private async Task Receive()
        {
            try
            {
                // A message longer than the buffer arrives in several parts, and each part is
                // appended to the stream until EndOfMessage.
                var buffer = new byte[8192];
                while (true)
                {
                    var text = new MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellation.Token);
                        text.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);
                    // A Close frame ends the loop, and the code after it fails any pending
                    // registration and raises OnDisconnect.
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }

                    var json = Encoding.UTF8.GetString(text.ToArray());
                    // Raised with the raw text before parsing, so listeners see the message even
                    // if parsing then throws.
                    OnMessageReceived?.Invoke(this, new StargateEventArgs(json));
                    var message = JsonConvert.DeserializeObject<StargateMessageDto>(json);
                    // Message kinds other than "registered" and "command" are ignored.
                    if (message.Kind == "registered")
                    {
                        registration?.TrySetResult(message.Data.ToObject<RegisterReplyDto>());
                    }
                    else if (message.Kind == "command")
                    {
                        // Not awaited, so a slow handler does not hold up receiving. Answer
                        // catches its own failures and replies with them.
                        _ = Answer(message);
                    }
                }
            }
            catch (Exception ex) when (!cancellation.IsCancellationRequested)
            {
                // Exceptions after Dispose are expected and are swallowed by the next catch; only
                // the others reach OnError.
                OnError?.Invoke(this, new StargateEventArgs(ex.Message));
            }
            catch (Exception)
            {
            }

            // A RegisterAsync that is still waiting fails instead of hanging. This has no effect
            // if registration has already completed.
            registration?.TrySetException(new StargateException("Disconnected from Stargate."));
            if (!cancellation.IsCancellationRequested)
            {
                OnDisconnect?.Invoke(this, new StargateEventArgs("Disconnected from Stargate."));
            }
        }

        /// <summary>
        /// Replies the handler's answer to a command, or its error.
        /// </summary>
        private async Task Answer(StargateMessageDto command)
        {
            // The reply carries the command's id so Stargate can match it to the command.
            var reply = new StargateMessageDto { Kind = "reply", Id = command.Id };
            try
            {
                // The lookup ignores case. An unknown or missing type is still answered, with an
                // error.
                if (!commands.TryGetValue(command.Type ?? "", out var handle))
                {
                    throw new StargateException($"Unknown command type {command.Type}.");
                }
                // The handler's reply is turned back into JSON using its JsonProperty names.
                reply.Data = JToken.FromObject(await handle(command.Data));
            }
            catch (Exception ex)
            {
                // The error text goes back in the reply and is also raised as OnError.
                reply.Error = ex.Message;
                OnError?.Invoke(this, new StargateEventArgs($"Command {command.Type} failed: {ex.Message}"));
            }
            await Send(reply);
        }

        private async Task Send(StargateMessageDto message)
        {
            // Null Id, Type, Data and Error are left out of the JSON because of the message's
            // NullValueHandling.
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
            await sendLock.WaitAsync();
            try
            {
                // Each message goes as one complete text frame.
                await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, cancellation.Token);
            }
            finally
            {
                sendLock.Release();
            }
        }
    }
}
