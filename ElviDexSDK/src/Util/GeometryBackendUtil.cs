/*
 * Decides which parameter types travel as sdTF assets. It builds parameter data with the
 * highest-Priority injected builder that accepts the value.
 */
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using System.Collections.Generic;
using System.Linq;

namespace ElviDex.SDK.Util
{
    /// <inheritdoc/>
    public class GeometryBackendUtil : IGeometryBackendUtil
    {
        /// <summary>
        /// ParameterTypeRequiresSdtf is true only for these five types.
        /// </summary>
        private static readonly ParameterTypeEnum[] sdtfTypes =
        {
            ParameterTypeEnum.Mesh, ParameterTypeEnum.Curve, ParameterTypeEnum.Point, ParameterTypeEnum.Surface, ParameterTypeEnum.Brep
        };

        /// <summary>
        /// When builders tie on Priority, the one listed first wins, because OrderByDescending
        /// keeps the original order for equal keys.
        /// </summary>
        private readonly IEnumerable<IParameterDataBuilder> builders;

        public GeometryBackendUtil(IEnumerable<IParameterDataBuilder> builders)
        {
            this.builders = builders;
        }

        /// <inheritdoc/>
        public bool ParameterTypeRequiresSdtf(ParameterTypeEnum type) => sdtfTypes.Contains(type);

        /// <inheritdoc/>
        public IParameterData CreateParameterData(GeometryBackendParameterDto parameter, object data)
            => builders
                .Where(b => b.IsSupported(parameter, data))
                .OrderByDescending(b => b.Priority)
                .FirstOrDefault()?
                .Create(parameter, data);
    }
}
