using ElviDex.Public.Material;
using Rhino.Display;

namespace ElviDex.Public.Rhino.Material
{
    /// <summary>
    /// Creates ElviDex materials from Rhino display materials and back
    /// </summary>
    public interface IRhMaterialFactory
    {
        IMaterial CreateDefault();
        /// <summary>
        /// Converts the material into a display material; <paramref name="simulateGltf2"/> bakes glTF 2 colours and alpha into textures
        /// </summary>
        DisplayMaterial CreateRhinoDisplayMaterial(IMaterial material, bool simulateGltf2);
        IMaterial CreateFromRhinoDisplayMaterial(DisplayMaterial displayMaterial, bool flatShading);
        IMaterial CreateFromRhinoDisplayMaterial(DisplayMaterial displayMaterial);
    }
}
