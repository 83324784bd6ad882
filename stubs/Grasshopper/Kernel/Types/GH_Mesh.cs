// Stand-in for the Grasshopper host: the goo of a mesh.
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    /// <summary>
    /// Plain goo; Grasshopper's GH_Mesh is geometric goo and also meshes breps cast to it.
    /// </summary>
    public class GH_Mesh : GH_Goo<Mesh>
    {
        public GH_Mesh()
        {
        }

        public GH_Mesh(Mesh value) : base(value)
        {
        }

        public override bool IsValid => m_value != null;

        public override string TypeName => "Mesh";

        public override string TypeDescription => "A polygon mesh";

        public override IGH_Goo Duplicate() => new GH_Mesh(m_value?.DuplicateMesh());

        public override string ToString() => m_value == null ? "Null mesh" : $"Mesh (V:{m_value.Vertices.Count} F:{m_value.Faces.Count})";

        public override bool CastFrom(object source)
        {
            if (!(GooCast.Unwrap(source) is Mesh mesh))
                return false;
            m_value = mesh;
            return true;
        }
    }
}
