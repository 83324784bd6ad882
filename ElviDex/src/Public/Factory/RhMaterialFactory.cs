/*
 * Creates ElviDex materials backed by Rhino display materials and turns them back into Rhino
 * display materials, handing that conversion to the imported converter.
 */
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Material;
using System.ComponentModel.Composition;

namespace ElviDex.Public.Factory
{
    /// <summary>
    /// Exported as one shared instance, so every importer gets the same factory and converter.
    /// </summary>
    [Export(typeof(IRhMaterialFactory)), PartCreationPolicy(CreationPolicy.Shared)]
    public class RhMaterialFactory : IRhMaterialFactory
    {
        /// <summary>
        /// Converter between <see cref="Material.IMaterial"/> and <see cref="global::Rhino.Display.DisplayMaterial"/>
        /// </summary>
        [Import]
        public ISdToRhMaterialConverter SdToRhMaterialConverter { private get; set; }

        /// <inheritdoc/>
        public IMaterial CreateDefault()
        {
            return new RhMaterial();
        }

        /// <inheritdoc/>
        public global::Rhino.Display.DisplayMaterial CreateRhinoDisplayMaterial(IMaterial material, bool simulateGltf2)
        {
            // SdToRhMaterialConverter must have been set by composition before this is first
            // called.
            return SdToRhMaterialConverter.DisplayMaterialFromElviDexMaterial(material, simulateGltf2);
        }

        /// <inheritdoc/>
        public IMaterial CreateFromRhinoDisplayMaterial(global::Rhino.Display.DisplayMaterial displayMaterial, bool flatShading)
        {
            return new RhMaterial(displayMaterial, flatShading);
        }

        /// <inheritdoc/>
        public IMaterial CreateFromRhinoDisplayMaterial(global::Rhino.Display.DisplayMaterial displayMaterial)
        {
            // Same as the two-argument overload with flat shading off.
            return new RhMaterial(displayMaterial, false);
        }
    }
}
