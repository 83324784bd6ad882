// Stand-in for the Rhino host (RhinoCommon): the vertices of a mesh.
using System.Collections.ObjectModel;

namespace Rhino.Geometry.Collections
{
    public class MeshVertexList : Collection<Point3f>
    {
        public int Add(float x, float y, float z)
        {
            base.Add(new Point3f(x, y, z));
            return Count - 1;
        }

        public int Add(double x, double y, double z)
        {
            return Add((float)x, (float)y, (float)z);
        }

        public int Add(Point3d vertex)
        {
            return Add(vertex.X, vertex.Y, vertex.Z);
        }
    }
}
