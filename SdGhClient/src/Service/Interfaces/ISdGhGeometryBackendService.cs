/*
 * Splits a model's parameters into those that get a parameter on the canvas and those that are
 * left off. It works either from a model, asynchronously, or from a session context the caller
 * already holds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using SdGhClient.Models;

namespace SdGhClient.Service.Interfaces
{
    /// <summary>
    /// Which model parameters get a parameter on the canvas.
    /// </summary>
    public interface ISdGhGeometryBackendService
    {
        Task<IEnumerable<GeometryBackendParameterDto>> GetParametersToIncludeOnGhCanvasAsync(ElviDexModel model);

        IEnumerable<GeometryBackendParameterDto> GetParametersToIncludeOnGhCanvas(IGeometryBackendContext sessionContext);

        IEnumerable<GeometryBackendParameterDto> GetParametersToExcludeFromGhCanvas(IGeometryBackendContext sessionContext);
    }
}
