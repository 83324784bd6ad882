using System.Collections.Generic;
using System.Threading.Tasks;
using ElviDex.SDK.GeometryBackend;
using SdGhClient.Dto;
using SdGhClient.Models;

namespace SdGhClient.Service.Interfaces
{
    /// <summary>
    /// The parameter values and computed output chunks of saved states and models.
    /// </summary>
    public interface ISdGhSavedStateService
    {
        /// <summary>
        /// The model's canvas parameters with the saved state's values.
        /// </summary>
        Task<IEnumerable<InputParameterDto>> GetParametersForInputAsync(ElviDexSavedState savedState);

        /// <summary>
        /// The model's canvas parameters with the given values, else their defaults.
        /// </summary>
        Task<IEnumerable<InputParameterDto>> GetParametersForInputAsync(string platformModelId, Dictionary<string, string> values);

        /// <summary>
        /// The output chunks computed for the saved state's values.
        /// </summary>
        Task<IEnumerable<OutputChunkDto>> GetOutputChunksAsync(ElviDexSavedState savedState);

        /// <summary>
        /// The output chunks computed for the given parameter data.
        /// </summary>
        Task<IEnumerable<OutputChunkDto>> GetOutputChunksAsync(string platformModelId, List<IParameterData> parameters);
    }
}
