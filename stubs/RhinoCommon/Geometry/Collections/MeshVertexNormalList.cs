// Stand-in for the Rhino host (RhinoCommon): the vertex normals of a mesh.
using System.Collections.ObjectModel;

namespace Rhino.Geometry.Collections
{
    public class MeshVertexNormalList : Collection<Vector3f>
    {
        public int Add(float x, float y, float z)
        {
            base.Add(new Vector3f(x, y, z));
            return Count - 1;
        }
    }
}
