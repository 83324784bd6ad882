/*
 * Splits a geometry backend model's parameters into those shown on the Grasshopper canvas and
 * those left off it. The async entry point fetches the session context for a model through the
 * facade's context cache and hands it to the synchronous selector. Both selectors read the same
 * parameter dictionary, apply one shared type filter and sort by order.
 */
using SdGhClient.Models;
using SdGhClient.Service.Interfaces;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SdGhClient.Service
{
    public class SdGhGeometryBackendServiceSingleton : ISdGhGeometryBackendService
    {
        #region Data
        private readonly ISdGhExternalServicesFacade facade;

        /// <summary>
        /// Pool and Button parameters fail this test, and every other parameter type passes it.
        /// </summary>
        private readonly Func<GeometryBackendParameterDto, bool> ParameterIncludedFilter =
            dto  => dto.Type != ParameterTypeEnum.Pool && dto.Type != ParameterTypeEnum.Button;

        #endregion

        #region Constructors
        public SdGhGeometryBackendServiceSingleton(ISdGhExternalServicesFacade facade)
        {
            this.facade = facade;
        }

        #endregion

        #region ISdGhGeometryBackendService

        public async Task<IEnumerable<GeometryBackendParameterDto>> GetParametersToIncludeOnGhCanvasAsync(ElviDexModel model)
        {
            var sessionContext = await this.facade.GeometryBackendContextCache.GetContextAsync(model.PlatformBackendModelId, true);
            return this.GetParametersToIncludeOnGhCanvas(sessionContext);
        }

        /// <summary>
        /// Hidden parameters are also dropped here, and a missing order sorts as 0. A parameter
        /// with order 0 and one with null therefore tie, and the stable OrderBy keeps their
        /// dictionary order.
        /// </summary>
        public IEnumerable<GeometryBackendParameterDto> GetParametersToIncludeOnGhCanvas(IGeometryBackendContext sessionContext) => 
            sessionContext.ModelData.Parameters
            .Select(x => x.Value)
            .Where(ParameterIncludedFilter)
            .Where(x => !x.Hidden)
            .OrderBy(x => x.Order ?? 0);

        /// <summary>
        /// Only the type filter is negated, with no check on the hidden flag. A hidden parameter of
        /// an included type therefore shows up in neither list.
        /// </summary>
        public IEnumerable<GeometryBackendParameterDto> GetParametersToExcludeFromGhCanvas(IGeometryBackendContext sessionContext) =>
            sessionContext.ModelData.Parameters
                .Select(x => x.Value)
                .Where(x => !ParameterIncludedFilter(x))
                .OrderBy(x => x.Order ?? 0);
        #endregion
    }
}
