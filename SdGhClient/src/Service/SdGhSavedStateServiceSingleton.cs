/*
 * Resolves the inputs and outputs of a saved state through a geometry backend context for its
 * model. The saved-state overloads only turn the state into a model id plus a value dictionary, or
 * a parameter data list, and delegate to the overloads that take a model id. Inputs are the
 * parameters the geometry backend service puts on the canvas, each given its saved value or its
 * default; sdTF values are resolved to a downloaded chunk. Outputs come from computing the model,
 * downloading every sdTF output asset and matching chunks by id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElviDex.SDK.GeometryBackend;
using SdGhClient.Dto;
using SdGhClient.Models;
using SdGhClient.Service.Interfaces;

namespace SdGhClient.Service
{
    public class SdGhSavedStateServiceSingleton : ISdGhSavedStateService
    {
        #region Data
        /// <summary>
        /// Supplies the context cache, backend client, backend util and sdTF utilities that both
        /// lookups use.
        /// </summary>
        private readonly ISdGhExternalServicesFacade facade;
        private readonly ISdGhGeometryBackendService geometryBackendService;

        #endregion

        #region Constructors
        public SdGhSavedStateServiceSingleton(ISdGhExternalServicesFacade facade, ISdGhGeometryBackendService geometryBackendService)
        {
            this.facade = facade;
            this.geometryBackendService = geometryBackendService;
        }

        #endregion

        #region ISdGhSavedStateService

        public Task<IEnumerable<InputParameterDto>> GetParametersForInputAsync(ElviDexSavedState savedState)
            => GetParametersForInputAsync(savedState.PlatformBackendModelId, Values(savedState));

        /// <summary>
        /// The value of an sdTF parameter is the id of its asset, whose chunk of that parameter is
        /// downloaded.
        /// </summary>
        public async Task<IEnumerable<InputParameterDto>> GetParametersForInputAsync(string platformModelId, Dictionary<string, string> values)
        {
            var context = await facade.GeometryBackendContextCache.GetContextAsync(platformModelId, true);
            var result = new List<InputParameterDto>();
            // The DTOs keep the order in which the service returns the parameters.
            foreach (var parameter in geometryBackendService.GetParametersToIncludeOnGhCanvas(context))
            {
                var dto = new InputParameterDto
                {
                    ParameterDefinition = parameter,
                    IsSdtfType = facade.GeometryBackendUtil.ParameterTypeRequiresSdtf(parameter.Type),
                    Value = values.TryGetValue(parameter.Id, out var value) ? value : parameter.Defval
                };
                // Only sdTF parameters with a non-empty value trigger a download, and each
                // download is awaited in turn inside the loop; any other parameter keeps a null
                // ChunkWrapper.
                if (dto.IsSdtfType && !string.IsNullOrEmpty(dto.Value))
                {
                    var href = $"{context.BaseRequestUri}/session/{context.SessionId}/asset/{dto.Value}";
                    var stream = await facade.GeometryBackendClient.GetAsset(context, href);
                    // The asset may hold several chunks; the one whose id equals the parameter id
                    // is kept, or null if none matches.
                    dto.ChunkWrapper = facade.SdtfUtils.CreateChunkWrappers(new[] { stream }).FirstOrDefault(c => c.Id == parameter.Id);
                }
                result.Add(dto);
            }
            return result;
        }

        public Task<IEnumerable<OutputChunkDto>> GetOutputChunksAsync(ElviDexSavedState savedState)
            => GetOutputChunksAsync(savedState.PlatformBackendModelId,
                Values(savedState).Select(kvp => (IParameterData)new ParameterData(kvp.Key, kvp.Value)).ToList());

        /// <summary>
        /// The chunks of the model's outputs, by their order, that the computation's sdTF assets hold.
        /// </summary>
        public async Task<IEnumerable<OutputChunkDto>> GetOutputChunksAsync(string platformModelId, List<IParameterData> parameters)
        {
            var context = await facade.GeometryBackendContextCache.GetContextAsync(platformModelId, true);
            var client = facade.GeometryBackendClient;
            var computation = await client.ComputeOutputs(context, parameters);
            // All sdTF asset streams are fetched concurrently and wrapped together, so a chunk
            // from any asset can match any output.
            var streams = await Task.WhenAll(client.GetAllOutputAssetsForFormat(context, computation, "sdtf").Select(a => a.GetStream()));
            var wrappers = facade.SdtfUtils.CreateChunkWrappers(streams).ToList();

            // Outputs without an Order sort as 0, and outputs with null Chunks are skipped. Chunks
            // that no asset holds are dropped: an output of two chunks where only one came back
            // yields one DTO.
            return context.ModelData.Outputs.Values
                .OrderBy(o => o.Order.GetValueOrDefault())
                .Where(o => o.Chunks != null)
                .SelectMany(o => o.Chunks)
                .Select(chunk => new OutputChunkDto { ChunkDto = chunk, ChunkWrapper = wrappers.FirstOrDefault(w => w.Id == chunk.Id) })
                .Where(dto => dto.ChunkWrapper != null)
                .ToList();
        }

        #endregion

        /// <summary>
        /// A null Parameters map gives an empty dictionary, so every input falls back to its
        /// default.
        /// </summary>
        private static Dictionary<string, string> Values(ElviDexSavedState savedState)
            => savedState.Parameters?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value) ?? new Dictionary<string, string>();
    }
}
