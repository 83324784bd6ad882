using System;
using System.Drawing;
using Rhino.Display;

namespace ElviDex.Public.Material
{
    /// <summary>
    /// An ElviDex material made from a Rhino display material; without one it is the default material.
    /// Its values are read from the front face of the display material; its textures stay in the display material.
    /// </summary>
    public class RhMaterial : IRhMaterial
    {
        private static readonly DisplayMaterial DefaultDisplayMaterial = new DisplayMaterial();

        public RhMaterial()
        {
        }

        public RhMaterial(DisplayMaterial displayMaterial, bool flatShading)
        {
            RhinoDisplayMaterial = displayMaterial;
            FlatShading = flatShading;
        }

        /// <inheritdoc/>
        public DisplayMaterial RhinoDisplayMaterial { get; }

        public bool FlatShading { get; }

        private DisplayMaterial Source => RhinoDisplayMaterial ?? DefaultDisplayMaterial;

        /// <inheritdoc/>
        public MaterialVersion Version => MaterialVersion.V1;

        /// <inheritdoc/>
        public Color Color => Color.FromArgb((int)Math.Round((1.0 - Transparency) * 255), Source.Diffuse);

        /// <inheritdoc/>
        public double Metalness => Source.Shine;

        /// <inheritdoc/>
        public double Transparency => Source.Transparency;

        /// <inheritdoc/>
        public MaterialAlphaMode AlphaMode => Transparency > 0 ? MaterialAlphaMode.Blend : MaterialAlphaMode.Opaque;

        /// <inheritdoc/>
        public double AlphaCutoff => 0.5;

        /// <inheritdoc/>
        public int TypeFamily => 0;

        /// <inheritdoc/>
        public bool HasTexture(TextureType type) => false;

        /// <inheritdoc/>
        public ITexture GetTexture(TextureType type) => null;
    }
}
