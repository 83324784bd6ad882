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
        /// Converts the material into a display material; with <paramref name="simulateGltf2"/> the alpha mode sets the transparency and the colour and alpha are baked into the textures, as glTF 2 shows them
        /// </summary>
        DisplayMaterial CreateRhinoDisplayMaterial(IMaterial material, bool simulateGltf2);
        IMaterial CreateFromRhinoDisplayMaterial(DisplayMaterial displayMaterial, bool flatShading);
        IMaterial CreateFromRhinoDisplayMaterial(DisplayMaterial displayMaterial);
    }
}
