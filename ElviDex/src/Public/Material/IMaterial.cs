using System.Drawing;

namespace ElviDex.Public.Material
{
    /// <summary>
    /// An ElviDex material
    /// </summary>
    public interface IMaterial
    {
        MaterialVersion Version { get; }
        /// <summary>
        /// Colour, with its alpha
        /// </summary>
        Color Color { get; }
        /// <summary>
        /// Metalness, 0 to 1
        /// </summary>
        double Metalness { get; }
        /// <summary>
        /// Transparency, 0 (opaque) to 1
        /// </summary>
        double Transparency { get; }
        MaterialAlphaMode AlphaMode { get; }
        /// <summary>
        /// Alpha below which a masked material is transparent, 0 to 1
        /// </summary>
        double AlphaCutoff { get; }
        /// <summary>
        /// Material family of V1 materials: 1 to 4, 0 for none
        /// </summary>
        int TypeFamily { get; }
        bool HasTexture(TextureType type);
        ITexture GetTexture(TextureType type);
    }
}
