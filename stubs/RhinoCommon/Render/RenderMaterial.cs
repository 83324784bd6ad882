// Stand-in for the Rhino host (RhinoCommon): a render material made from a material.
using Rhino.DocObjects;

namespace Rhino.Render
{
    public class RenderMaterial
    {
        private readonly Material material;

        private RenderMaterial(Material material)
        {
            this.material = material;
        }

        /// <summary>A render material holding a copy of the material's values.</summary>
        public static RenderMaterial CreateBasicMaterial(Material material, RhinoDoc doc)
        {
            return new RenderMaterial(material.Duplicate());
        }

        /// <summary>A material with this render material's values.</summary>
        public Material SimulatedMaterial(RenderTexture.TextureGeneration tg)
        {
            return material.Duplicate();
        }
    }
}
