// Stand-in for the Rhino host (RhinoCommon): a material of a document.
using System.Drawing;
using Rhino.Render;

namespace Rhino.DocObjects
{
    public class Material
    {
        /// <summary>A new material with the default values.</summary>
        public static Material DefaultMaterial => new Material();

        /// <summary>The largest <see cref="Shine"/>; a display material's shine is 0..1 of it.</summary>
        public static double MaxShine => 255.0;

        public int Index { get; internal set; } = -1;
        public bool IsDeleted { get; }
        public Color DiffuseColor { get; set; } = Color.FromArgb(128, 128, 128);
        public Color EmissionColor { get; set; } = Color.Black;
        public Color SpecularColor { get; set; } = Color.White;
        public double Shine { get; set; }
        public double Transparency { get; set; }

        /// <summary>A render material made from the current values of this material.</summary>
        public RenderMaterial RenderMaterial => RenderMaterial.CreateBasicMaterial(this, null);

        internal Material Duplicate()
        {
            return (Material)MemberwiseClone();
        }
    }
}
