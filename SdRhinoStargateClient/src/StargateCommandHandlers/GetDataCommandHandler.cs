/*
 * Handles a get-data command. It signs in, loads the model context and the requested parameter,
 * and maps the parameter's type to a Rhino type. It then gets the selected objects from the
 * pipeline with every attribute kind included and writes them into one sdTF chunk keyed by the
 * parameter id. Finally it uploads the chunk and replies the asset id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ElviDex.Public.Model;
using ElviDex.Public.SdDtf.Builder;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.Stargate;
using ElviDex.SDK.Stargate.Commands.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;
using ElviDex.SDK.Util;
using SdRhinoStargateClient.Service.Interfaces;

namespace SdRhinoStargateClient.StargateCommandHandlers
{
    /// <summary>
    /// Writes the selected objects of the parameter's type with their attributes as an sdTF asset, uploads it for the
    /// parameter and replies its id
    /// </summary>
    public class GetDataCommandHandler : IGetDataCommandHandler
    {
        private readonly ISdRhStargateClientServicesFacade facade;
        private readonly ISdRhStargateLoginService loginService;
        private readonly ISdDtfWriter writer;

        /// <param name="writer">A new writer, since each command resolves a new handler</param>
        public GetDataCommandHandler(ISdRhStargateClientServicesFacade facade, ISdRhStargateLoginService loginService, ISdDtfWriter writer)
        {
            this.facade = facade;
            this.loginService = loginService;
            this.writer = writer;
        }

        public async Task<GetDataReplyDto> Handle(GetDataCommandDto data)
        {
            // Sign-in comes first, so the context lookup below runs on a signed-in SDK.
            await loginService.Login();
            var context = await facade.GeometryBackendContextCache.GetContextAsync(data.Model.Id, false);
            // Fails both when the parameter id is unknown and when its type's enum member value is
            // not a key of RhinoTypes, such as "string"; the message does not tell these apart.
            if (!context.ModelData.Parameters.TryGetValue(data.Parameter.Id, out var parameter)
                || !GetSupportedDataCommandHandler.RhinoTypes.TryGetValue(parameter.Type.GetEnumMemberValue(), out var type))
            {
                throw new StargateException($"Model {data.Model.Id} has no parameter {data.Parameter.Id} that this client can get data for.");
            }

            var settings = facade.SdCommonComponentsFactory.CreateAttributeInclusionSettings();
            // Every inclusion flag is switched on, so the items carry name, layers, colours, plot
            // weight, material and user text.
            settings.Name = settings.Layer = settings.NestedLayer = settings.ObjectColor = settings.PlotColor = settings.PlotWeight = settings.Material = settings.UserText = true;
            var pipeline = facade.PlatformPipeline;
            var objects = pipeline.Get(pipeline.ComponentFactory.CreateContext(ParamDataStructure.None, settings, parameter.Name, Guid.Empty, ParamTypeCodes.None, type)).Data.ToList();
            // An empty selection is an error rather than producing an empty asset.
            if (objects.Count == 0)
            {
                throw new StargateException($"No object of type {parameter.Type.GetEnumMemberValue()} is selected.");
            }

            // One chunk with one node at path "[0]", so all selected objects become items of a
            // single branch.
            var node = writer.AddNode(writer.AddChunk(parameter.Id, null), "[0]", null);
            foreach (var obj in objects)
            {
                writer.AddItem(node, obj.Key, obj.Value);
            }
            // The value is null because the stream is what gets uploaded; AssetId is read only
            // after the upload has completed.
            var sdtf = new ParameterData(parameter.Id, null) { SdtfStream = writer.Write() };
            await facade.GeometryBackendClient.UploadSdtfAsset(context, new[] { sdtf });
            return new GetDataReplyDto { AssetId = sdtf.AssetId };
        }
    }
}
