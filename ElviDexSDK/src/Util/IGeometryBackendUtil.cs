using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.Util
{
    /// <summary>
    /// Helpers for geometry backend parameters
    /// </summary>
    public interface IGeometryBackendUtil
    {
        /// <summary>
        /// <c>true</c> if values of the type are sent as sdTF assets
        /// </summary>
        bool ParameterTypeRequiresSdtf(ParameterTypeEnum type);

        /// <summary>
        /// The parameter data built by the highest-priority builder that supports the value, or null
        /// if none does
        /// </summary>
        IParameterData CreateParameterData(GeometryBackendParameterDto parameter, object data);
    }
}
