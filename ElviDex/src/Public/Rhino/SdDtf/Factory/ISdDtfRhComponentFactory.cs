using ElviDex.Public.SdDtf;

namespace ElviDex.Public.Rhino.SdDtf.Factory
{
    /// <summary>
    /// Creates the Rhino components of an sdTF asset
    /// </summary>
    public interface ISdDtfRhComponentFactory
    {
        /// <summary>
        /// A view that packs Rhino geometry into the given buffer view as 3dm content
        /// </summary>
        IRhino3dmSdDtfBufferView CreateRhino3dmBufferView(ISdDtfBufferView bufferView);
    }
}
