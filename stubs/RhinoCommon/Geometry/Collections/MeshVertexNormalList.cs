// Stand-in for the Rhino host (RhinoCommon): the vertex normals of a mesh.
using System.Collections.ObjectModel;

namespace Rhino.Geometry.Collections
{
    public class MeshVertexNormalList : Collection<Vector3f>
    {
        private readonly Mesh mesh;

        internal MeshVertexNormalList(Mesh mesh)
        {
            this.mesh = mesh;
        }

        public int Add(float x, float y, float z)
        {
            base.Add(new Vector3f(x, y, z));
            return Count - 1;
        }

        /// <summary>
        /// One normal per vertex: the unitized sum of the (area-weighted) normals of its faces.
        /// </summary>
        public bool ComputeNormals()
        {
            var sums = new Vector3d[mesh.Vertices.Count];
            foreach (var f in mesh.Faces)
            {
                var corners = f.IsQuad ? new[] { f.A, f.B, f.C, f.D } : new[] { f.A, f.B, f.C };
                for (int i = 0; i < corners.Length; i++)
                {
                    Point3d p = mesh.Vertices[corners[i]];
                    var n = Vector3d.CrossProduct((Point3d)mesh.Vertices[corners[(i + 1) % corners.Length]] - p,
                        (Point3d)mesh.Vertices[corners[(i + corners.Length - 1) % corners.Length]] - p);
                    sums[corners[i]] = new Vector3d(sums[corners[i]].X + n.X, sums[corners[i]].Y + n.Y, sums[corners[i]].Z + n.Z);
                }
            }
            Clear();
            foreach (var n in sums)
            {
                var v = n;
                v.Unitize();
                Add((float)v.X, (float)v.Y, (float)v.Z);
            }
            return Count > 0;
        }
    }
}
