using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;

namespace SdGhClient.Builders
{
    /// <summary>
    /// The parameter data of a boolean parameter from the boolean of a Grasshopper input
    /// </summary>
    public class BooleanParameterDataBuilderSingleton : IParameterDataBuilder
    {
        /// <inheritdoc/>
        public int Priority => 10;

        /// <inheritdoc/>
        public IParameterData Create(GeometryBackendParameterDto parameter, object data)
            => new ParameterData(parameter.Id, (bool)data ? "true" : "false");

        /// <inheritdoc/>
        public bool IsSupported(GeometryBackendParameterDto parameter, object data)
            => parameter.Type == ParameterTypeEnum.Boolean && data is bool;
    }
}
