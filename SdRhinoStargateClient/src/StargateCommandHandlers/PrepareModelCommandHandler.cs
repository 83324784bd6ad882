/*
 * Signs in, loads the model's context and asks the supported-data handler for the supported types.
 * It then filters the model, keeping parameters whose type name is a get type and outputs with at
 * least one chunk whose type hint is a bake type.
 */
using System.Linq;
using System.Threading.Tasks;
using ElviDex.SDK.Stargate.Commands.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;
using ElviDex.SDK.Util;
using SdRhinoStargateClient.Service.Interfaces;

namespace SdRhinoStargateClient.StargateCommandHandlers
{
    /// <summary>
    /// Opens (or reuses) the model's session; replies the parameters this client can get data for and the outputs with a
    /// chunk it can bake
    /// </summary>
    public class PrepareModelCommandHandler : IPrepareModelCommandHandler
    {
        private readonly ISdRhStargateClientServicesFacade facade;
        private readonly ISdRhStargateLoginService loginService;
        private readonly IGetSupportedDataCommandHandler supportedData;

        public PrepareModelCommandHandler(ISdRhStargateClientServicesFacade facade, ISdRhStargateLoginService loginService,
            IGetSupportedDataCommandHandler supportedData)
        {
            this.facade = facade;
            this.loginService = loginService;
            this.supportedData = supportedData;
        }

        public async Task<PrepareModelReplyDto> Handle(PrepareModelCommandDto data)
        {
            await loginService.Login();
            // Only the model data is used from the context.
            var model = (await facade.GeometryBackendContextCache.GetContextAsync(data.Model.Id, false)).ModelData;
            var supported = await supportedData.Handle(new GetSupportedDataCommandDto());
            return new PrepareModelReplyDto
            {
                GetParameterIds = model.Parameters.Values.Where(p => supported.GetTypes.Contains(p.Type.GetEnumMemberValue())).Select(p => p.Id).ToList(),
                BakeOutputIds = model.Outputs.Values.Where(o => o.Chunks.Any(c => supported.BakeTypes.Contains(c.TypeHint.GetEnumMemberValue())))
                    .Select(o => o.Id).ToList()
            };
        }
    }
}
