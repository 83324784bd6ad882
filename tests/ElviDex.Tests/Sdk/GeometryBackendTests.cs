/*
 * Runs the geometry backend client against the shared server fixture: session contexts, their
 * cache, refreshes, uploads, computations, validation and errors. Session gives each test a
 * freshly signed-in SDK and a context for a model. ChunkValue downloads an output's sdTF asset and
 * pulls a raw item value out of the JSON, so results are checked without the sdTF reader.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ElviDex.SDK;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend.DTO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElviDex.Tests.Sdk
{
    /// <summary>
    /// Classes in one xUnit collection share the fixture instance and do not run in parallel with
    /// each other.
    /// </summary>
    [Collection(StandInServerCollection.Name)]
    public class GeometryBackendTests
    {
        private readonly StandInServer server;

        public GeometryBackendTests(StandInServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Every call creates and signs in a new SDK. GroupView is always requested, and owner
        /// scope only when tryGetOwnerScope is set.
        /// </summary>
        private async Task<(IElviDexSDK, IGeometryBackendContext)> Session(string modelId, bool tryGetOwnerScope)
        {
            var sdk = server.CreateSdk();
            await sdk.Login(false);
            var context = await sdk.GeometryBackendClient.GetSessionContext(modelId, sdk.PlatformClient,
                new[] { ModelTokenScopeEnum.GroupView }, tryGetOwnerScope, null);
            return (sdk, context);
        }

        [Fact]
        public async Task CacheKeepsOneContextPerModelAndScopeUntilSignInChanges()
        {
            var sdk = server.CreateSdk();
            await sdk.Login(false);
            // The cache is resolved with the signed-in SDK passed under the argument name "sdk".
            var cache = server.Container.Resolve<IGeometryBackendContextCache>(new[] { new KeyValuePair<string, object>("sdk", sdk) });

            // Contexts are cached per model id and owner flag, so these three calls give three
            // entries.
            var owner = await cache.GetContextAsync("m1", true);
            var view = await cache.GetContextAsync("m1", false);
            var notOwned = await cache.GetContextAsync("m2", true);

            Assert.Same(owner, await cache.GetContextAsync("m1", true));
            Assert.NotSame(owner, view);
            Assert.Contains(TokenScopeEnum.GroupOwner, owner.Scopes);
            Assert.DoesNotContain(TokenScopeEnum.GroupOwner, view.Scopes);
            Assert.DoesNotContain(TokenScopeEnum.GroupOwner, notOwned.Scopes);
            // Asking for owner scope on m2 is not granted. The context also carries a geometry
            // backend model id that differs from the platform model id.
            Assert.Equal("gb-chair", notOwned.GeometryBackendModelId);

            // Signing in again clears the cached contexts: the old one loses its session and the
            // cache builds a new one.
            await sdk.Login(true);

            Assert.Null(owner.SessionId);
            Assert.NotSame(owner, await cache.GetContextAsync("m1", true));
        }

        [Fact]
        public async Task ContextRefreshesSessionAndToken()
        {
            var (sdk, context) = await Session("m2", false);
            var session = context.SessionId;
            var token = context.Token;

            // Both refreshes report success and replace the session id and the token.
            Assert.True(await context.RefreshSession());
            Assert.True(await context.RefreshToken());

            Assert.NotEqual(session, context.SessionId);
            Assert.NotEqual(token, context.Token);
            // Computing after the refreshes checks that the new session and token are usable.
            var result = await sdk.GeometryBackendClient.ComputeOutputs(context, new[] { new ParameterData("height", "7") });
            Assert.Equal("7", await ChunkValue(sdk, context, result, "out-height", "32b7efe5-63d5-5f35-a66c-df3fc959cfba"));
        }

        [Fact]
        public async Task ComputationOutputsFollowTheInputs()
        {
            var (sdk, context) = await Session("m1", false);
            var mesh = "{\"asset\":{\"version\":\"1.0\"},\"chunks\":[{\"name\":\"top\",\"typeHint\":0,\"nodes\":[0],\"items\":[]}]," +
                "\"nodes\":[{\"name\":\"[0]\",\"typeHint\":0,\"items\":[0]}],\"items\":[{\"typeHint\":0,\"value\":\"mesh-data\"}],\"typeHints\":[{\"name\":\"rhino.mesh\"}]}";
            // The parameter's string value is empty; its content travels in the sdTF stream.
            var top = new ParameterData("top", "") { SdtfStream = new MemoryStream(Encoding.UTF8.GetBytes(mesh)) };

            // Only parameters with an sdTF stream get an asset id, which is set on the passed
            // objects themselves.
            var uploaded = await sdk.GeometryBackendClient.UploadSdtfAsset(context, new IParameterData[] { top, new ParameterData("width", "2.25") });
            // Uploaded parameters are sent together with plain string parameters in a single
            // computation.
            var result = await sdk.GeometryBackendClient.ComputeOutputs(context,
                uploaded.Concat(new[] { new ParameterData("finish", "1"), new ParameterData("lamp", "false") }));

            Assert.NotNull(top.AssetId);
            Assert.Null(uploaded.Last().AssetId);
            Assert.Equal("2.25", await ChunkValue(sdk, context, result, "out-size", "c0449274-0111-5d33-aa56-c14880e2f38e"));
            Assert.Equal("4", await ChunkValue(sdk, context, result, "out-size", "c7dee5c0-db52-5052-9f79-140eb2478371"));
            Assert.Equal("walnut", await ChunkValue(sdk, context, result, "out-look", "107eeb3b-455c-53af-bf30-ee6e9cb7810a"));
            Assert.Equal("False", await ChunkValue(sdk, context, result, "out-look", "9b0d10ac-b279-5dd3-92c8-b0433bb7e39d"));
            Assert.Equal("mesh-data", await ChunkValue(sdk, context, result, "out-top", "5f0c8a42-7d1e-4b7a-9c3e-2a6b1d8e4f90"));
        }

        [Fact]
        public async Task ValidationNamesTheParameterAndOnlyOwnersSaveDefaults()
        {
            var (sdk, owner) = await Session("m1", true);
            var (_, viewer) = await Session("m1", false);

            // A call with one invalid value fails as a whole, and the error message names that
            // parameter.
            var error = await Assert.ThrowsAsync<GeometryBackendSdParameterValidationError>(() =>
                sdk.GeometryBackendClient.ValidateParameterValues(owner, new[] { new ParameterData("width", "2"), new ParameterData("legs", "3") }));
            await sdk.GeometryBackendClient.ValidateParameterValues(owner, new[] { new ParameterData("legs", "6") });
            // A view-scope context is refused with 403 when saving defaults.
            var forbidden = await Assert.ThrowsAsync<GeometryBackendClientError>(() =>
                sdk.GeometryBackendClient.SaveParameterDefaultValues(viewer, new[] { new ParameterData("seed", "42") }));
            await sdk.GeometryBackendClient.SaveParameterDefaultValues(owner, new[] { new ParameterData("seed", "42") });
            // Refreshing the session reloads the model data, which makes the new default visible.
            await owner.RefreshSession();

            Assert.Contains("Parameter legs", error.ErrorResponse.Message);
            Assert.Equal(HttpStatusCode.Forbidden, forbidden.HttpResponseMessage.StatusCode);
            Assert.Equal("42", owner.ModelData.Parameters["seed"].Defval);
        }

        [Fact]
        public async Task ErrorStatusWithoutAnErrorBodyGivesTheClientError()
        {
            var (sdk, context) = await Session("m2", false);

            // A 404 without an error body gives the general client error carrying the HTTP
            // response.
            var error = await Assert.ThrowsAsync<GeometryBackendClientError>(() => sdk.GeometryBackendClient.GetAsset(context, context.BaseRequestUri + "/nothing"));

            Assert.Equal(HttpStatusCode.NotFound, error.HttpResponseMessage.StatusCode);
        }

        /// <summary>
        /// Downloads the output's sdTF asset and gives the first item value of the chunk.
        /// </summary>
        private static async Task<string> ChunkValue(IElviDexSDK sdk, IGeometryBackendContext context, IComputationResult result, string outputId, string chunkId)
        {
            // Single fails unless the result holds exactly one sdTF asset for the output id.
            var asset = sdk.GeometryBackendClient.GetAllOutputAssetsForFormat(context, result, "sdtf").Single(a => a.OutputId == outputId);
            var sdtf = JObject.Parse(new StreamReader(await asset.GetStream()).ReadToEnd());
            // The chunk is found by name, then its first node, and that node's first item value is
            // returned as a string.
            var chunk = sdtf["chunks"].Single(c => (string)c["name"] == chunkId);
            var node = sdtf["nodes"][(int)chunk["nodes"][0]];
            return (string)sdtf["items"][(int)node["items"][0]]["value"];
        }
    }
}
