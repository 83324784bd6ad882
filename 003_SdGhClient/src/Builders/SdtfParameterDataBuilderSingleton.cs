using ElviDex.Common.Container;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.SdDtf.Builder;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace SdGhClient.Builders
{
    /// <summary>
    /// The parameter data of an sdTF parameter from the data tree of a Grasshopper input: an sdTF asset with one
    /// chunk named by the parameter id, a node per branch, an item per value; it is uploaded before it is sent.
    /// </summary>
    public class SdtfParameterDataBuilderSingleton : IParameterDataBuilder
    {
        private readonly IIocContainer container;
        private readonly IGhCasting ghCasting;
        private readonly ISdtfUtils sdtfUtils;

        public SdtfParameterDataBuilderSingleton(IIocContainer container, IGhCasting ghCasting, ISdtfUtils sdtfUtils)
        {
            this.container = container;
            this.ghCasting = ghCasting;
            this.sdtfUtils = sdtfUtils;
        }

        /// <inheritdoc/>
        public int Priority => 20;

        /// <inheritdoc/>
        public IParameterData Create(GeometryBackendParameterDto parameter, object data)
        {
            var tree = (GH_Structure<IGH_Goo>)data;
            var writer = container.Resolve<ISdDtfWriter>();
            var chunk = writer.AddChunk(parameter.Id, null);
            foreach (var path in tree.Paths)
            {
                var node = writer.AddNode(chunk, sdtfUtils.StringifyIntArray(path.Indices), null);
                foreach (var goo in tree.get_Branch(path))
                    if (ghCasting.UnwrapObjectFromGrasshopper(goo, out var value))
                        writer.AddItem(node, value, ghCasting.TryExtractHyperAttribute(goo, out var attributes) ? attributes : null);
            }
            var parameterData = new ParameterData(parameter.Id, null) { SdtfStream = writer.Write() };
            container.DisposeAndRelease(writer);
            return parameterData;
        }

        /// <inheritdoc/>
        public bool IsSupported(GeometryBackendParameterDto parameter, object data) => data is GH_Structure<IGH_Goo>;
    }
}
