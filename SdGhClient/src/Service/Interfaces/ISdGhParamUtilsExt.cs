using ElviDex.SDK.GeometryBackend.DTO;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace SdGhClient.Service.Interfaces
{
    /// <summary>
    /// Grasshopper parameters and data for model parameters and output chunks.
    /// </summary>
    public interface ISdGhParamUtilsExt
    {
        /// <summary>
        /// A parameter for the model parameter's type, or null for a type with none.
        /// </summary>
        IGH_Param CreateGhParameter(GeometryBackendParameterDto parameter);

        /// <summary>
        /// A parameter for the chunk's type hint.
        /// </summary>
        IGH_Param CreateGhParameter(GeometryBackendOutputChunkDto chunk);

        /// <summary>
        /// The goo of a parameter value as the platform stores it, e.g. "1.5" or "0xff0000ff".
        /// </summary>
        IGH_Goo ConvertParameterStringValueToGoo(ParameterTypeEnum type, string value);

        /// <summary>
        /// The input's data as a tree, or null when it holds none.
        /// </summary>
        GH_Structure<IGH_Goo> GetInputDataAsStructure(IGH_DataAccess DA, int index, IGH_Param param);
    }
}
