using System;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace ElviDex.Public.Grasshopper.SdDtf
{
    /// <summary>
    /// A <see cref="IParameterDataBuilder"/> for data trees, which the plug-in gives to sdTF parameters: the tree
    /// becomes an sdTF asset of one chunk named by the parameter id, to upload
    /// </summary>
    public class GhStructureParameterDataBuilderSingleton : IParameterDataBuilder
    {
        public IGhStructureToSdDtfAssetConverter GhStructureToSdtfAssetConverter { private get; set; }

        /// <inheritdoc/>
        public int Priority => 0;

        /// <inheritdoc/>
        public IParameterData Create(GeometryBackendParameterDto parameter, object data)
        {
            if (!IsSupported(parameter, data))
                throw new ArgumentException("Builder does not support the given data.");
            var chunk = new GhSdDtfChunkData((GH_Structure<IGH_Goo>)data, parameter.Id, null);
            return new ParameterData(parameter.Id, null) { SdtfStream = GhStructureToSdtfAssetConverter.CreateAssetFromChunkInputs(new[] { chunk }) };
        }

        /// <inheritdoc/>
        public bool IsSupported(GeometryBackendParameterDto parameter, object data) => data is GH_Structure<IGH_Goo>;
    }
}
