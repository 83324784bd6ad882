/*
 * Tests the platform client against the shared server fixture: sign-in, saved-state queries and
 * creation, refusal without sign-in, and JSON serialization of the query builder. Filter terms
 * built with Queriable are passed as an array to SavedStateApi.Query.
 */
using System.Collections.Generic;
using System.Linq;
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
        public async Task LoginSignsInTheUserWithItsOrganization()
        {
            var sdk = server.CreateSdk();
            var raised = 0;
            // Counts the events raised by the sign-in below.
            sdk.AuthenticationClient.AuthenticationStatusChanged += (sender, e) => raised++;
            await sdk.Login(false);

            // One sign-in raises the status event exactly once.
            Assert.Equal(1, raised);
            Assert.Equal("u1", sdk.AuthenticationClient.GetUserId());
            Assert.Equal("o1", (await sdk.LoggedInUser).Organization.Id);
            Assert.Equal(server.Url, sdk.PlatformClient.GetPlatformFrontendUrl());
        }

        [Fact]
        public async Task SavedStatesAreQueriedAndCreated()
        {
            var sdk = server.CreateSdk();
            await sdk.Login(false);
            var all = new List<VisibilityFilterEnum> { VisibilityFilterEnum.Public, VisibilityFilterEnum.Private, VisibilityFilterEnum.Unlisted, VisibilityFilterEnum.SharedWithMe };
            // The model filter is reused in every query below.
            var byModel = Queriable<SavedStateQuery>.Start.Property(x => x.ModelId).EqualTo("m1");
            var embed = new List<SavedStateQueryEmbeddableFields> { SavedStateQueryEmbeddableFields.Owner };

            var visible = await sdk.PlatformClient.SavedStateApi.Query<SavedStateDto>(10, true, null,
                new[] { byModel, Queriable<SavedStateQuery>.Start.Property(x => x.Visibility).InArray(all) }, null, embed);
            var shared = await sdk.PlatformClient.SavedStateApi.Query<SavedStateDto>(10, true, null,
                new[] { byModel, Queriable<SavedStateQuery>.Start.Property(x => x.Visibility).EqualTo(VisibilityFilterEnum.SharedWithMe) }, null, embed);

            // Ids are sorted before comparing, so the server's order is not part of the check.
            Assert.Equal(new[] { "s1", "s2", "s3" }, visible.Data.Result.Select(s => s.Id).OrderBy(id => id));
            Assert.All(visible.Data.Result, s => Assert.Equal("table", s.Model.Slug));
            // Of the three visible states, only s3 is shared with the user.
            Assert.Equal("s3", Assert.Single(shared.Data.Result).Id);

            var created = await sdk.PlatformClient.SavedStateApi.Create(new SavedStateCreateDto
            {
                Name = "Narrow table",
                Description = "created by a test",
                Parameters = new Dictionary<string, string> { { "width", "0.5" } },
                ModelId = "m1",
                Visibility = VisibilityEnum.ORGANIZATION
            });
            // The lower-case "narrow" in the Like term must still match "Narrow table".
            var mine = await sdk.PlatformClient.SavedStateApi.Query<SavedStateDto>(10, true, null,
                new[] { byModel, Queriable<SavedStateQuery>.Start.Property(x => x.OwnerId).EqualTo(sdk.AuthenticationClient.GetUserId(null)),
                    Queriable<SavedStateQuery>.Start.Property(x => x.Name).Like("narrow") }, null, embed);

            var found = Assert.Single(mine.Data.Result);
            Assert.Equal(created.Data.Id, found.Id);
            Assert.Equal(VisibilityEnum.ORGANIZATION, found.Visibility);
            Assert.Equal("0.5", found.Parameters["width"]);
            Assert.Equal("m1", found.ModelId);
        }

        [Fact]
        public async Task RequestsWithoutSignInAreRefused()
        {
            var sdk = server.CreateSdk();

            var error = await Assert.ThrowsAsync<PlatformBackendError>(() => sdk.PlatformClient.ModelApi.Get("m1"));

            // The error message begins with the HTTP status code.
            Assert.StartsWith("401 ", error.Message);
        }

        [Fact]
        public void QueryBuilderSendsJsonNamesEnumValuesAndJoins()
        {
            var filter = Queriable<SavedStateQuery>.Start
                .Property(x => x.ModelId).IsNull()
                .And().Property(x => x.Visibility).InArray(new[] { VisibilityFilterEnum.SharedWithMe, VisibilityFilterEnum.Public })
                .Or().Property(x => x.Name).Like("a");

            // Field names come out as their JSON names, enum values as lower-case strings and
            // IsNull with a null value. "and" and "or" sit as bare strings between the terms.
            Assert.Equal(
                "[{\"field\":\"model_id\",\"op\":\"null\",\"value\":null},\"and\"," +
                "{\"field\":\"visibility\",\"op\":\"in\",\"value\":[\"shared_with_me\",\"public\"]},\"or\"," +
                "{\"field\":\"name\",\"op\":\"like\",\"value\":\"a\"}]",
                JsonConvert.SerializeObject(filter.Terms));
            // An operator called right after Start, with no property chosen, throws
            // InvalidOperationException.
            Assert.Throws<System.InvalidOperationException>(() => Queriable<SavedStateQuery>.Start.Like("a"));
        }
    }
}
