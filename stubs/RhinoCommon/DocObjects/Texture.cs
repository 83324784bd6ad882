// Stand-in for the Rhino host (RhinoCommon): a texture given by its image file.
namespace Rhino.DocObjects
{
    public class Texture
    {
        public string FileName { get; set; }
    }
}
