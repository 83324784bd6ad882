// Stand-in for the ElviDex Stargate service: registers desktop clients over a WebSocket and sends them the commands that HTTP callers post.
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using static ElviDexServer.State;

namespace ElviDexServer
{
    public static class Stargate
    {
        /// <summary>
        /// How long an HTTP caller waits for a client's reply
        /// </summary>
        private static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(60);

        public static void Map(WebApplication app, State state)
        {
            var clients = new ConcurrentDictionary<string, Client>();
            app.UseWebSockets();

            app.Map("/stargate", async context =>
            {
                if (!context.WebSockets.IsWebSocketRequest || SignIn.UserId(state, context) == null)
                {
                    context.Response.StatusCode = context.WebSockets.IsWebSocketRequest ? StatusCodes.Status401Unauthorized : StatusCodes.Status400BadRequest;
                    return;
                }
                var client = new Client(await context.WebSockets.AcceptWebSocketAsync());
                string id = null;
                try
                {
                    while (await client.Receive() is JsonObject message)
                    {
                        if (Text(message["kind"]) == "register")
                        {
                            clients.TryRemove(id ?? "", out _);
                            id = Guid.NewGuid().ToString();
                            clients[id] = client;
                            await client.Send(new JsonObject { ["kind"] = "registered", ["data"] = new JsonObject { ["id"] = id } });
                        }
                        else if (Text(message["kind"]) == "reply" && client.Pending.TryRemove(Text(message["id"]) ?? "", out var reply))
                        {
                            reply.TrySetResult(message);
                        }
                    }
                }
                catch (WebSocketException)
                {
                }
                finally
                {
                    clients.TryRemove(id ?? "", out _);
                    foreach (var reply in client.Pending.Values)
                    {
                        reply.TrySetResult(new JsonObject { ["error"] = "The client disconnected." });
                    }
                }
            });

            app.MapGet("/stargate/clients", () => Results.Json(clients.Keys.ToArray()));

            app.MapPost("/stargate/clients/{id}/commands/{type}", async (string id, string type, HttpContext c) =>
            {
                if (!clients.TryGetValue(id, out var client))
                {
                    return Error(StatusCodes.Status404NotFound, $"No Stargate client with id {id} is registered.");
                }
                var data = c.Request.ContentLength > 0 ? await Body(c) : new JsonObject();
                var commandId = Guid.NewGuid().ToString();
                var reply = new TaskCompletionSource<JsonObject>(TaskCreationOptions.RunContinuationsAsynchronously);
                client.Pending[commandId] = reply;
                await client.Send(new JsonObject { ["kind"] = "command", ["id"] = commandId, ["type"] = type, ["data"] = data });

                if (await Task.WhenAny(reply.Task, Task.Delay(ReplyTimeout)) != reply.Task)
                {
                    client.Pending.TryRemove(commandId, out _);
                    return Error(StatusCodes.Status504GatewayTimeout, $"Client {id} did not reply to {type} in time.");
                }
                var answer = await reply.Task;
                return answer["error"] != null
                    ? Error(StatusCodes.Status502BadGateway, Text(answer["error"]))
                    : Results.Text(answer["data"]?.ToJsonString() ?? "null", "application/json");
            });
        }

        /// <summary>
        /// A connected client: its socket and the commands waiting for its reply by command id
        /// </summary>
        private class Client
        {
            private readonly WebSocket socket;
            private readonly SemaphoreSlim sendLock = new(1);

            public Client(WebSocket socket)
            {
                this.socket = socket;
            }

            public ConcurrentDictionary<string, TaskCompletionSource<JsonObject>> Pending { get; } = new();

            /// <summary>
            /// The next message, or null when the client closes
            /// </summary>
            public async Task<JsonNode> Receive()
            {
                var text = new MemoryStream();
                var buffer = new byte[8192];
                WebSocketReceiveResult result;
                do
                {
                    result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    text.Write(buffer, 0, result.Count);
                }
                while (!result.EndOfMessage);
                return result.MessageType == WebSocketMessageType.Close ? null : JsonNode.Parse(text.ToArray());
            }

            public async Task Send(JsonObject message)
            {
                await sendLock.WaitAsync();
                try
                {
                    await socket.SendAsync(Encoding.UTF8.GetBytes(message.ToJsonString()), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                finally
                {
                    sendLock.Release();
                }
            }
        }
    }
}
