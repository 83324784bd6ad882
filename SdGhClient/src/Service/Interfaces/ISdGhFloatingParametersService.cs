/*
 * Declares the canvas helpers that put inputs and outputs beside components. The group methods are
 * async and return their result wrapped in Result. The input group can start either from a saved
 * state or from a platform model id with a chosen list of parameters.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using ElviDex.SDK.GeometryBackend.DTO;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using SdGhClient.Models;
using SdGhClient.Util;

namespace SdGhClient.Service.Interfaces
{
    /// <summary>
    /// Places buttons, value lists and groups of parameters on the canvas beside components.
    /// </summary>
    public interface ISdGhFloatingParametersService
    {
        GH_ButtonObject CreateButton(GH_Component component, int inputIndex, string buttonName);

        GH_ValueList CreateValueList(GH_Component component, int inputIndex, IEnumerable<GH_ValueListItem> valueListOptions);

        Task<Result<GH_Group>> CreateFloatingParameterInputGroup(ElviDexSavedState savedState, string groupName);

        /// <summary>
        /// Unlike the saved-state overload, this one takes an explicit parameter list and pivot
        /// point and gives back the created parameters in a dictionary keyed by string, rather than
        /// a group.
        /// </summary>
        Task<Result<Dictionary<string, IGH_Param>>> CreateFloatingParameterInputGroup(string platformModelId, string groupName, PointF centerPivot, List<GeometryBackendParameterDto> paramsToUse);

        Task<Result<GH_Group>> CreateFloatingParameterOutputGroup(ElviDexSavedState savedState, string groupName);
    }
}
