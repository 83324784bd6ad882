using ElviDex.Public.SdDtf;
using ElviDex.Public.SdDtf.Factory;

namespace ElviDex.Public.Rhino.SdDtf.Factory
{
    /// <summary>
    /// Packs Rhino geometry into the 3dm content of one buffer view
    /// </summary>
    public interface IRhino3dmSdDtfBufferView
    {
        /// <summary>
        /// Adds the object to the 3dm content and gives its accessor; throws <see cref="System.ArgumentException"/> for objects that cannot be added
        /// </summary>
        ISdDtfAccessor AddObject(object obj, ISdDtfComponentFactory factory);
        /// <summary>
        /// <c>true</c> if the object can be added, with the type name of its root type (such as "rhino.mesh")
        /// </summary>
        bool CanObjectBeAdded(object obj, out string rootType);
    }
}
