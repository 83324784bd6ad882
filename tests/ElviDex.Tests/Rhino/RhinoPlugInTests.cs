/*
 * Loads the Rhino plug-in once for each test process and runs its ElviDex command so that it
 * registers with the server's Stargate. Tests then send commands through the server and check the
 * replies and the active document. Each test starts with a new active RhinoDoc. Baking tests first
 * upload an sdTF asset for parameter "top" of m1 with UploadTop, then send a BakeData request that
 * names that asset, an output and a chunk. GetData tests select objects in the document and read
 * the uploaded asset back by computing m1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Color = System.Drawing.Color;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ElviDex.Common.Attributes;
using ElviDex.Common.Container;
using ElviDex.Public.SdDtf.Builder;
using ElviDex.SDK.GeometryBackend;
using ElviDex.Tests.Sdk;
using GrasshopperHost;
using Newtonsoft.Json.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using SdRhinoStargateClient;
using Xunit;
using PlugIn = SdRhinoStargateClient.SdRhinoStargateClient;

namespace ElviDex.Tests.Rhino
{
    /// <summary>
    /// The Rhino plug-in loaded as the host loads it, connected by its command "ElviDex" to the stand-in's Stargate,
    /// which sends it the commands
    /// </summary>
    [Collection(StandInServerCollection.Name)]
    public class RhinoPlugInTests
    {
        /// <summary>
        /// The chunk id that BakeData requests name, and that appears in the expected error and
        /// info texts.
        /// </summary>
        private const string TopChunk = "5f0c8a42-7d1e-4b7a-9c3e-2a6b1d8e4f90";
        /// <summary>
        /// Built once for all tests and used only to write the sdTF assets that UploadTop sends.
        /// </summary>
        private static readonly IIocContainer SdtfContainer = Initializer.InitializeContainer(
            typeof(ISdDtfWriter).Assembly, new List<string> { "ElviDexPublicRhinoSdDtfBuilder" }, null, null, true);
        /// <summary>
        /// Static, so only the first test instance registers the plug-in, and later instances
        /// return early.
        /// </summary>
        private static string clientId;
        private readonly StandInServer server;

        public RhinoPlugInTests(StandInServer server)
        {
            this.server = server;
            // Set before the early return, so every test starts with an empty active document.
            RhinoDoc.ActiveDoc = new RhinoDoc();
            if (clientId != null)
                return;
            // The plug-in and both commands are created before the script runs the ElviDex
            // command.
            new PlugIn();
            new StargateCommand();
            new StargateBakeCommand();
            RhinoApp.RunScript("ElviDex", false);
            // Polls up to 100 times at 100 ms, about 10 seconds, until the plug-in reports its
            // Stargate client id.
            for (int i = 0; (clientId = PlugIn.Instance.StargateClientId) == null && i < 100; i++)
                Thread.Sleep(100);
        }

        private async Task<JToken> Send(string type, string body, HttpStatusCode expected = HttpStatusCode.OK)
        {
            // The server passes the command to this client and returns its HTTP status and reply.
            var (status, reply) = await server.SendCommand(clientId, type, body);
            // The reply text becomes the failure message if the status is not the expected one.
            Assert.True(expected == status, reply.ToString());
            return reply;
        }

        private static ISdObjectAttributes TopAttributes()
        {
            // The attributes that the bake tests expect to find again on the baked object: name,
            // nested layer, colour, plot weight and a user string.
            return PlugIn.Instance.Facade.SdCommonComponentsFactory.CreateSdObjectAttributes(new Dictionary<string, object>
                { { "name", "Top" }, { "nestedLayer", "Site::Tops" }, { "color", Color.Red }, { "plotWeight", 0.5 }, { "finish", "oak" } });
        }

        /// <summary>
        /// Uploads an sdTF asset of the objects, each with the attributes of a table top, for the parameter "top" of m1; its id
        /// </summary>
        private static async Task<string> UploadTop(params object[] objects)
        {
            var writer = SdtfContainer.Resolve<ISdDtfWriter>();
            // A single node at path "[0]" in the chunk "top", holding every object.
            var node = writer.AddNode(writer.AddChunk("top", null), "[0]", null);
            foreach (var obj in objects)
                writer.AddItem(node, obj, TopAttributes());
            var top = new ParameterData("top", null) { SdtfStream = writer.Write() };
            var facade = PlugIn.Instance.Facade;
            // The upload sets the asset id on top, which is returned next.
            await facade.GeometryBackendClient.UploadSdtfAsset(await facade.GeometryBackendContextCache.GetContextAsync("m1", false), new[] { top });
            return top.AssetId;
        }

        private static string BakeData(string asset, string output, string chunkId, string chunkName)
        {
            // A chunk id or a name that is null becomes a JSON null, so the request selects the
            // chunk by the one that is set.
            return new JObject
            {
                ["model"] = new JObject { ["id"] = "m1" },
                ["parameters"] = new JArray(new JObject { ["id"] = "top", ["stringValue"] = asset }),
                ["output"] = new JObject { ["id"] = output, ["chunk"] = new JObject { ["id"] = chunkId, ["name"] = chunkName } }
            }.ToString();
        }

        [Fact]
        public async Task ElviDexCommandRegistersWithStargate()
        {
            // The server's list of registered client ids, read directly over HTTP.
            var listed = JArray.Parse(await new WebClient().DownloadStringTaskAsync(server.Url + "/stargate/clients"));

            Assert.Contains(clientId, listed.Values<string>());
        }

        [Fact]
        public void BakeCommandBakesTheQueuedObjectsAndSaysHowMany()
        {
            var facade = PlugIn.Instance.Facade;
            var data = facade.PlatformPipeline.ComponentFactory.CreatePlatformPipelineDataCollectionUntyped();
            data.Add(new Point(new Point3d(1, 2, 3)), TopAttributes());
            var settings = facade.SdCommonComponentsFactory.CreateAttributeInclusionSettings();
            settings.Name = true;
            // The context asks for names to be included, which is why the baked object's name is
            // checked below.
            var context = facade.PlatformPipeline.ComponentFactory.CreateContext(default, settings, "pins", default, default, typeof(Point));
            var console = new StringWriter();
            var stdout = Console.Out;
            // Console output is captured, because the bake reports its count there.
            Console.SetOut(console);
            try
            {
                facade.PlatformPipeline.Bake(data, context);
            }
            finally
            {
                Console.SetOut(stdout);
            }

            Assert.Contains("Successfully baked 1 objects.", console.ToString());
            Assert.Equal("Top", RhinoDoc.ActiveDoc.Objects.Single().Attributes.Name);
        }

        [Theory]
        [InlineData(true, "ready")]
        [InlineData(false, "No Rhino document is open.")]
        public async Task StatusTellsWhetherTheClientCanBakeAndGet(bool documentOpen, string expected)
        {
            if (!documentOpen)
                RhinoDoc.ActiveDoc = null;

            Assert.Equal(expected, (string)(await Send("Status", "{}"))["status"]);
        }

        [Fact]
        public async Task UnknownCommandRepliesTheError()
        {
            // A command the client does not know comes back as BadGateway, with the client's
            // message.
            var reply = await Send("Nope", "{}", HttpStatusCode.BadGateway);

            Assert.Contains("Unknown command type Nope.", (string)reply["message"]);
        }

        [Fact]
        public async Task SupportedDataAreTheGeometryTypes()
        {
            var reply = await Send("GetSupportedData", "{}");

            Assert.Equal("{\"bakeTypes\":[\"mesh\",\"curve\",\"point\"],\"getTypes\":[\"mesh\",\"curve\",\"point\"]}", reply.ToString(Newtonsoft.Json.Formatting.None));
        }

        [Theory]
        [InlineData("m1", "top", "out-top")]
        [InlineData("m2", "", "")]
        public async Task PrepareModelRepliesTheGeometryParametersAndOutputs(string model, string parameters, string outputs)
        {
            // m2 has no parameter or output this client handles, so both lists are empty.
            var reply = await Send("PrepareModel", $"{{\"model\":{{\"id\":\"{model}\"}}}}");

            Assert.Equal(parameters, string.Join(",", reply["getParameterIds"]));
            Assert.Equal(outputs, string.Join(",", reply["bakeOutputIds"]));
        }

        [Theory]
        [InlineData(TopChunk, null)]
        [InlineData(null, "Top mesh")]
        public async Task BakeDataBakesTheChunkWithItsAttributes(string chunkId, string chunkName)
        {
            var reply = await Send("BakeData", BakeData(await UploadTop(Host.Quad()), "out-top", chunkId, chunkName));

            Assert.Equal("{\"count\":1,\"result\":\"SUCCESS\",\"message\":null}", reply["info"].ToString(Newtonsoft.Json.Formatting.None));
            var doc = RhinoDoc.ActiveDoc;
            var top = doc.Objects.Single().Attributes;
            // The layer is checked by its full nested path, and "finish" by the user string it
            // becomes.
            Assert.Equal(("Top", "Site::Tops", Color.Red.ToArgb(), 0.5, "oak"),
                (top.Name, doc.Layers[top.LayerIndex].FullPath, top.ObjectColor.ToArgb(), top.PlotWeight, top.GetUserString("finish")));
        }

        [Theory]
        [InlineData("out-nope", TopChunk, null, true, "An output with id out-nope does not exist for model m1.")]
        [InlineData("out-top", "nope", null, true, "Chunk id 'nope' not found in output 'out-top'.")]
        [InlineData("out-top", null, "nope", true, "Chunk name 'nope' not found in output 'out-top'.")]
        [InlineData("out-top", null, null, true, "Baking of all chunks not implemented yet. Please specify a chunk id or name.")]
        [InlineData("out-top", TopChunk, null, false, "Chunk id " + TopChunk + " not found in the sdTF asset for output out-top version ")]
        [InlineData("out-top", null, "Top mesh", false, "Chunk name Top mesh not found in the sdTF asset for output out-top version ")]
        public async Task BakeDataOfAnUnknownOutputOrChunkRepliesTheError(string output, string chunkId, string chunkName, bool uploaded, string expected)
        {
            // Without an upload the asset is "", so the chunk lookups fail against the output's
            // sdTF asset.
            var reply = await Send("BakeData", BakeData(uploaded ? await UploadTop(Host.Quad()) : "", output, chunkId, chunkName), HttpStatusCode.BadGateway);

            Assert.StartsWith(expected, (string)reply["message"]);
            Assert.Empty(RhinoDoc.ActiveDoc.Objects);
        }

        [Theory]
        [InlineData(true, "{\"count\":1,\"result\":\"SUCCESS\",\"message\":\"An object of type Double in " + TopChunk + " cannot be baked. 1 out of 2 items could be baked.\"}")]
        [InlineData(false, "{\"count\":0,\"result\":\"FAILED\",\"message\":\"An object of type Double in " + TopChunk + " cannot be baked. No items could be baked.\"}")]
        public async Task BakeDataOfObjectsThatCannotBeBakedRepliesWhatWasBaked(bool withMesh, string expected)
        {
            // 2.5 is a number that cannot be baked, so the mesh is baked only when it is present,
            // and the message counts what was baked.
            var asset = await UploadTop(withMesh ? new object[] { Host.Quad(), 2.5 } : new object[] { 2.5 });

            var reply = await Send("BakeData", BakeData(asset, "out-top", TopChunk, null));

            Assert.Equal(expected, reply["info"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal(withMesh ? 1 : 0, RhinoDoc.ActiveDoc.Objects.Count);
        }

        [Fact]
        public async Task GetDataUploadsTheSelectedObjectsOfTheParametersType()
        {
            var doc = RhinoDoc.ActiveDoc;
            var layer = doc.Layers.Add("Tops", Color.Blue);
            // Two objects are selected, a mesh and a point; the third mesh is left unselected, so
            // only the selected mesh matches the mesh parameter.
            doc.Objects.Select(doc.Objects.Add(Host.Quad(), new ObjectAttributes { Name = "Top", LayerIndex = layer }));
            doc.Objects.Select(doc.Objects.Add(new Point(new Point3d(1, 2, 3)), null));
            doc.Objects.Add(Host.Quad(), null);

            var asset = (string)(await Send("GetData", "{\"model\":{\"id\":\"m1\"},\"parameter\":{\"id\":\"top\"}}"))["assetId"];

            var facade = PlugIn.Instance.Facade;
            var context = await facade.GeometryBackendContextCache.GetContextAsync("m1", false);
            // m1 is computed with the uploaded asset as top, and the out-top sdTF output gives the
            // mesh back for checking.
            var result = await facade.GeometryBackendClient.ComputeOutputs(context, new[] { new ParameterData("top", asset) });
            var stream = await facade.GeometryBackendClient.GetAllOutputAssetsForFormat(context, result, "sdtf").Single(a => a.OutputId == "out-top").GetStream();
            Assert.True(facade.SdtfUtils.CreateChunkWrappers(new[] { stream }).Single().TryGetValues<Mesh>(out var tops));
            var top = Assert.Single(tops);
            // The name, layer and colour set in Rhino are expected to travel as sdTF attributes.
            Assert.True(top.Attributes.TryGetValue("name", out string name) && name == "Top");
            Assert.True(top.Attributes.TryGetValue("layer", out string layerName) && layerName == "Tops");
            Assert.True(top.Attributes.TryGetValue("color", out Color color) && color.ToArgb() == Color.Blue.ToArgb());
        }

        [Theory]
        [InlineData("top", "No object of type mesh is selected.")]
        [InlineData("width", "Model m1 has no parameter width that this client can get data for.")]
        public async Task GetDataWithoutObjectsToGetRepliesTheError(string parameter, string expected)
        {
            // The error is given both when no object of the parameter's type is selected and when
            // the parameter is not one this client can get data for.
            var reply = await Send("GetData", $"{{\"model\":{{\"id\":\"m1\"}},\"parameter\":{{\"id\":\"{parameter}\"}}}}", HttpStatusCode.BadGateway);

            Assert.Equal(expected, (string)reply["message"]);
        }
    }
}
