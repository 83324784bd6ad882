// Stand-in for the Rhino host (RhinoCommon): render textures (only the texture generation options).
namespace Rhino.Render
{
    public abstract class RenderTexture
    {
        public enum TextureGeneration { Allow, Disallow, Skip }
    }
}
