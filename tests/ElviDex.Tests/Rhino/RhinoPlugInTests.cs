using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ElviDex.Common.Attributes;
using ElviDex.Tests.Sdk;
using Newtonsoft.Json.Linq;
using Rhino;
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
        private static string clientId;
        private readonly StandInServer server;

        public RhinoPlugInTests(StandInServer server)
        {
            this.server = server;
            RhinoDoc.ActiveDoc = new RhinoDoc();
            if (clientId != null)
                return;
            new PlugIn();
            new StargateCommand();
            new StargateBakeCommand();
            RhinoApp.RunScript("ElviDex", false);
            for (int i = 0; (clientId = PlugIn.Instance.StargateClientId) == null && i < 100; i++)
                Thread.Sleep(100);
        }

        private async Task<JToken> Send(string type, string body, HttpStatusCode expected = HttpStatusCode.OK)
        {
            var (status, reply) = await server.SendCommand(clientId, type, body);
            Assert.True(expected == status, reply.ToString());
            return reply;
        }

        private static ISdObjectAttributes Attributes(string name, string layer)
        {
            return PlugIn.Instance.Facade.SdCommonComponentsFactory.CreateSdObjectAttributes(
                new Dictionary<string, object> { { "name", name }, { "nestedLayer", layer } });
        }

        [Fact]
        public async Task ElviDexCommandRegistersWithStargate()
        {
            var listed = JArray.Parse(await new WebClient().DownloadStringTaskAsync(server.Url + "/stargate/clients"));

            Assert.Contains(clientId, listed.Values<string>());
        }

        [Fact]
        public void BakeCommandBakesTheQueuedObjectsWithTheirAttributes()
        {
            var pipeline = PlugIn.Instance.Facade.PlatformPipeline;
            var data = pipeline.ComponentFactory.CreatePlatformPipelineDataCollectionUntyped();
            data.Add(new Point(new Point3d(1, 2, 3)), Attributes("Pin", "Site::Pins"));
            data.Add(2.5, Attributes("Number", "Site"));
            var context = pipeline.ComponentFactory.CreateContext(default, AllAttributes(), "pins", default, default, typeof(Point));

            var result = pipeline.Bake(data, context);

            Assert.Equal((1, "An object of type Double in pins cannot be baked."), (result.NumItems, result.Message));
            var pin = RhinoDoc.ActiveDoc.Objects.Single();
            Assert.Equal(("Pin", "Site::Pins"), (pin.Attributes.Name, RhinoDoc.ActiveDoc.Layers[pin.Attributes.LayerIndex].FullPath));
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
            var reply = await Send("PrepareModel", $"{{\"model\":{{\"id\":\"{model}\"}}}}");

            Assert.Equal(parameters, string.Join(",", reply["getParameterIds"]));
            Assert.Equal(outputs, string.Join(",", reply["bakeOutputIds"]));
        }

        private static IAttributeInclusionSettings AllAttributes()
        {
            var settings = PlugIn.Instance.Facade.SdCommonComponentsFactory.CreateAttributeInclusionSettings();
            settings.Name = settings.Layer = settings.NestedLayer = settings.ObjectColor = settings.PlotColor = settings.PlotWeight = settings.Material = settings.UserText = true;
            return settings;
        }
    }
}
