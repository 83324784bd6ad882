using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// The result of a computation
    /// </summary>
    public interface IComputationResult
    {
        /// <summary>
        /// The geometry backend's answer, with the computed outputs
        /// </summary>
        GeometryBackendResultDto ResultDto { get; }
    }
}
