using ElviDex.Public.SdDtf;
using ElviDex.Public.SdDtf.Factory;

namespace ElviDex.Public.Rhino.SdDtf.Factory
{
    /// <inheritdoc cref="ISdDtfRhComponentFactory"/>
    public class SdDtfRhComponentFactory : SdDtfComponentFactory, ISdDtfRhComponentFactory
    {
        /// <inheritdoc/>
        public IRhino3dmSdDtfBufferView CreateRhino3dmBufferView(ISdDtfBufferView bufferView) => new Rhino3dmSdDtfBufferView(bufferView);
    }
}
