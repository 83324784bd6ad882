using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ElviDex.SDK.Stargate;
using ElviDex.SDK.Stargate.Commands.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElviDex.Tests.Sdk
{
    [Collection(StandInServerCollection.Name)]
    public class StargateTests
    {
        private readonly StandInServer server;

        public StargateTests(StandInServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Handlers for bake data (echoes what it read) and get data (fails), resolved as a container would
        /// </summary>
        private class Handlers : IServiceProvider, IBakeDataCommandHandler, IGetDataCommandHandler
        {
            public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;

            public Task<BakeDataReplyDto> Handle(BakeDataCommandDto data) => Task.FromResult(new BakeDataReplyDto
            {
                Info = new BakeDataInfoReplyDto
                {
                    Count = data.Parameters.Count,
                    Result = BakeDataResultEnum.SUCCESS,
                    Message = $"{data.Model.Id} {data.Output.Id} {data.Output.Chunk.Name} {data.Parameters[0].Id}={data.Parameters[0].StringValue}"
                }
            });

            public Task<GetDataReplyDto> Handle(GetDataCommandDto data) => throw new StargateException("Nothing is selected.");
        }

        /// <summary>
        /// A client connected to the platform's Stargate endpoint as the ElviDex command connects it; gives its id.
        /// </summary>
        private async Task<(StargateClient, string)> Connect()
        {
            var sdk = server.CreateSdk();
            await sdk.Login(false);
            var endpoint = (await sdk.PlatformClient.StargateApi.GetConfig()).Endpoint.Values.First();
            var client = new StargateClient(endpoint, sdk.AuthenticationClient);
            await client.InitAsync();
            var id = (await client.RegisterAsync("Rhino 6", "1.0", "os", "host", "user")).Id;
            client.AddCommand<IBakeDataCommand>(new Handlers());
            client.AddCommand<IGetDataCommand>(new Handlers());
            return (client, id);
        }

        [Fact]
        public async Task CommandPostedForARegisteredClientIsAnsweredByItsHandler()
        {
            var (client, id) = await Connect();
            using (client)
            {
                var listed = JArray.Parse(await new WebClient().DownloadStringTaskAsync(server.Url + "/stargate/clients"));
                Assert.Contains(id, listed.Values<string>());

                var (status, reply) = await server.SendCommand(id, "BakeData",
                    "{\"model\":{\"id\":\"m1\"},\"parameters\":[{\"id\":\"p1\",\"stringValue\":\"3\"}],\"output\":{\"id\":\"o1\",\"chunk\":{\"name\":\"c\"}}}");

                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Equal("{\"info\":{\"count\":1,\"result\":\"SUCCESS\",\"message\":\"m1 o1 c p1=3\"}}", reply.ToString(Newtonsoft.Json.Formatting.None));
            }
        }

        [Theory]
        [InlineData(false, "GetData", HttpStatusCode.BadGateway, "Nothing is selected.")]
        [InlineData(false, "Status", HttpStatusCode.BadGateway, "Unknown command type Status.")]
        [InlineData(true, "BakeData", HttpStatusCode.NotFound, "is registered")]
        public async Task FailingHandlerUnknownCommandAndUnknownClientGiveErrors(bool unknownClient, string type, HttpStatusCode expectedStatus, string expectedMessage)
        {
            var (client, id) = await Connect();
            using (client)
            {
                var (status, reply) = await server.SendCommand(unknownClient ? "nobody" : id, type, "{}");

                Assert.Equal(expectedStatus, status);
                Assert.Contains(expectedMessage, (string)reply["message"]);
            }
        }
    }
}
