// Stand-in for the Rhino host (RhinoCommon): a material as the display shows it, front and back, with image textures.
using System.Drawing;
using System.IO;
using Rhino.DocObjects;

namespace Rhino.Display
{
    /// <summary>
    /// Plain managed values here, unlike RhinoCommon's DisplayMaterial, which wraps native memory
    /// and implements IDisposable; this stub has no Dispose.
    /// </summary>
    public class DisplayMaterial
    {
        // Textures by kind (bitmap 0, bump 1, transparency 2) and face (front, back).
        private readonly Texture[,] textures = new Texture[3, 2];

        public DisplayMaterial() : this(Material.DefaultMaterial)
        {
        }

        public DisplayMaterial(Material material)
        {
            Diffuse = BackDiffuse = material.DiffuseColor;
            Emission = BackEmission = material.EmissionColor;
            Specular = BackSpecular = material.SpecularColor;
            Shine = BackShine = material.Shine / Material.MaxShine;
            Transparency = BackTransparency = material.Transparency;
        }

        public DisplayMaterial(DisplayMaterial other)
        {
            Diffuse = other.Diffuse; BackDiffuse = other.BackDiffuse;
            Emission = other.Emission; BackEmission = other.BackEmission;
            Specular = other.Specular; BackSpecular = other.BackSpecular;
            Shine = other.Shine; BackShine = other.BackShine;
            Transparency = other.Transparency; BackTransparency = other.BackTransparency;
            textures = (Texture[,])other.textures.Clone();
        }

        public Color Diffuse { get; set; }
        public Color BackDiffuse { get; set; }
        public Color Emission { get; set; }
        public Color BackEmission { get; set; }
        public Color Specular { get; set; }
        public Color BackSpecular { get; set; }
        public double Shine { get; set; }
        public double BackShine { get; set; }
        public double Transparency { get; set; }
        public double BackTransparency { get; set; }

        /// <summary>Sets the texture when its image file exists.</summary>
        private bool SetTexture(int kind, string filename, bool front)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
                return false;
            textures[kind, front ? 0 : 1] = new Texture { FileName = filename };
            return true;
        }

        public bool SetBitmapTexture(string filename, bool front) => SetTexture(0, filename, front);
        public bool SetBitmapTexture(Texture texture, bool front) => SetTexture(0, texture?.FileName, front);
        public Texture GetBitmapTexture(bool front) => textures[0, front ? 0 : 1];
        public bool SetBumpTexture(string filename, bool front) => SetTexture(1, filename, front);
        public bool SetBumpTexture(Texture texture, bool front) => SetTexture(1, texture?.FileName, front);
        public Texture GetBumpTexture(bool front) => textures[1, front ? 0 : 1];
        public bool SetTransparencyTexture(string filename, bool front) => SetTexture(2, filename, front);
        public bool SetTransparencyTexture(Texture texture, bool front) => SetTexture(2, texture?.FileName, front);
        public Texture GetTransparencyTexture(bool front) => textures[2, front ? 0 : 1];
    }
}
