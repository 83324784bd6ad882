using Rhino.Display;

namespace ElviDex.Public.Material
{
    /// <summary>
    /// An ElviDex material that wraps a Rhino display material
    /// </summary>
    public interface IRhMaterial : IMaterial
    {
        DisplayMaterial RhinoDisplayMaterial { get; }
    }
}
