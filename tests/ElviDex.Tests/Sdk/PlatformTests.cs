using System.Threading.Tasks;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using Newtonsoft.Json;
using Xunit;

namespace ElviDex.Tests.Sdk
{
    [Collection(StandInServerCollection.Name)]
    public class PlatformTests
    {
        private readonly StandInServer server;

        public PlatformTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public async Task RequestsWithoutSignInAreRefused()
        {
            var sdk = server.CreateSdk();

            var error = await Assert.ThrowsAsync<PlatformBackendError>(() => sdk.PlatformClient.ModelApi.Get("m1"));

            Assert.StartsWith("401 ", error.Message);
        }

        [Fact]
        public void QueryBuilderSendsJsonNamesEnumValuesAndJoins()
        {
            var filter = Queriable<SavedStateQuery>.Start
                .Property(x => x.ModelId).IsNull()
                .And().Property(x => x.Visibility).InArray(new[] { VisibilityFilterEnum.SharedWithMe, VisibilityFilterEnum.Public })
                .Or().Property(x => x.Name).Like("a");

            Assert.Equal(
                "[{\"field\":\"model_id\",\"op\":\"null\",\"value\":null},\"and\"," +
                "{\"field\":\"visibility\",\"op\":\"in\",\"value\":[\"shared_with_me\",\"public\"]},\"or\"," +
                "{\"field\":\"name\",\"op\":\"like\",\"value\":\"a\"}]",
                JsonConvert.SerializeObject(filter.Terms));
            Assert.Throws<System.InvalidOperationException>(() => Queriable<SavedStateQuery>.Start.Like("a"));
        }
    }
}
