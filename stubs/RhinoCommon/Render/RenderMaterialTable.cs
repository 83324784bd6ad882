// Stand-in for the Rhino host (RhinoCommon): the render materials of a document.
using System.Collections;
using System.Collections.Generic;

namespace Rhino.Render
{
    public class RenderMaterialTable : IEnumerable<RenderMaterial>
    {
        private readonly List<RenderMaterial> materials = new List<RenderMaterial>();

        public bool Add(RenderMaterial material)
        {
            if (material == null || materials.Contains(material))
                return false;
            materials.Add(material);
            return true;
        }

        public IEnumerator<RenderMaterial> GetEnumerator() => materials.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
