/*
 * Answers a status command with "ready" when the pipeline reports it can get and bake, and
 * otherwise with the pipeline's explanation, such as "No Rhino document is open.".
 */
using System.Threading.Tasks;
using ElviDex.SDK.Stargate.Commands.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;
using SdRhinoStargateClient.Service.Interfaces;

namespace SdRhinoStargateClient.StargateCommandHandlers
{
    /// <summary>
    /// Replies "ready", or why this client cannot bake and get now
    /// </summary>
    public class StatusCommandHandler : IStatusCommandHandler
    {
        private readonly ISdRhStargateClientServicesFacade facade;

        public StatusCommandHandler(ISdRhStargateClientServicesFacade facade)
        {
            this.facade = facade;
        }

        public Task<StatusReplyDto> Handle(StatusCommandDto data)
        {
            // The message is used only when ready is false; otherwise it is null.
            bool ready = facade.PlatformPipeline.IsPipelineClientReadyForGetAndBake(out string message);
            return Task.FromResult(new StatusReplyDto { Status = ready ? "ready" : message });
        }
    }
}
