// Stand-in for the Rhino host (RhinoCommon): the faces of a mesh.
using System.Collections.ObjectModel;

namespace Rhino.Geometry.Collections
{
    public class MeshFaceList : Collection<MeshFace>
    {
        public int AddFace(MeshFace face)
        {
            base.Add(face);
            return Count - 1;
        }

        public int AddFace(int vertex1, int vertex2, int vertex3)
        {
            return AddFace(new MeshFace(vertex1, vertex2, vertex3));
        }

        public int AddFace(int vertex1, int vertex2, int vertex3, int vertex4)
        {
            return AddFace(new MeshFace(vertex1, vertex2, vertex3, vertex4));
        }
    }
}
