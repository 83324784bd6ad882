/*
 * Reports which geometry types the pipeline accepts. RhinoTypes maps the backend's type names to
 * Rhino types, and GetDataCommandHandler uses the same map to resolve a parameter's type. Handle
 * builds one pipeline context per entry and asks the pipeline separately whether each type can be
 * baked and got, replying the names that pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElviDex.Public.Model;
using ElviDex.SDK.Stargate.Commands.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;
using Rhino.Geometry;
using SdRhinoStargateClient.Service.Interfaces;

namespace SdRhinoStargateClient.StargateCommandHandlers
{
    /// <summary>
    /// Replies the geometry backend's data types that the pipeline can bake and get
    /// </summary>
    public class GetSupportedDataCommandHandler : IGetSupportedDataCommandHandler
    {
        /// <summary>
        /// The Rhino type of each geometry type of the geometry backend
        /// </summary>
        internal static readonly Dictionary<string, Type> RhinoTypes = new Dictionary<string, Type>
        {
            { "mesh", typeof(Mesh) },
            { "curve", typeof(Curve) },
            { "point", typeof(Point) }
        };

        private readonly ISdRhStargateClientServicesFacade facade;

        public GetSupportedDataCommandHandler(ISdRhStargateClientServicesFacade facade)
        {
            this.facade = facade;
        }

        public Task<GetSupportedDataReplyDto> Handle(GetSupportedDataCommandDto data)
        {
            var pipeline = facade.PlatformPipeline;
            // Each context gets null inclusion settings and its type key as its name, since only
            // its type is checked.
            var contexts = RhinoTypes.ToDictionary(t => t.Key, t => pipeline.ComponentFactory.CreateContext(
                ParamDataStructure.None, null, t.Key, Guid.Empty, ParamTypeCodes.None, t.Value));
            // Completes synchronously; with RhinoPlatformPipelineSingleton all three names pass
            // both checks, because Mesh, Curve and Point are GeometryBase types.
            return Task.FromResult(new GetSupportedDataReplyDto
            {
                BakeTypes = contexts.Where(c => pipeline.IsTypeSupportedForBake(c.Value)).Select(c => c.Key).ToList(),
                GetTypes = contexts.Where(c => pipeline.IsTypeSupportedForGet(c.Value)).Select(c => c.Key).ToList()
            });
        }
    }
}
