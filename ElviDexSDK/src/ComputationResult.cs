/*
 * Holds the geometry backend's answer to one computation as given, so that asset lookups can read
 * its outputs.
 */
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <inheritdoc/>
    public class ComputationResult : IComputationResult
    {
        public ComputationResult(GeometryBackendResultDto resultDto)
        {
            ResultDto = resultDto;
        }

        /// <inheritdoc/>
        public GeometryBackendResultDto ResultDto { get; }
    }
}
