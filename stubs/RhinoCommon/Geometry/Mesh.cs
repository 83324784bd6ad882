// Stand-in for the Rhino host (RhinoCommon): a polygon mesh (vertices, faces, vertex normals) as plain data.
using Rhino.Geometry.Collections;
using System.Linq;

namespace Rhino.Geometry
{
    public class Mesh : GeometryBase
    {
        public Mesh()
        {
            Vertices = new MeshVertexList();
            Faces = new MeshFaceList();
            Normals = new MeshVertexNormalList(this);
        }

        public MeshVertexList Vertices { get; private set; }
        public MeshFaceList Faces { get; private set; }
        public MeshVertexNormalList Normals { get; private set; }

        public override GeometryBase Duplicate()
        {
            var copy = (Mesh)base.Duplicate();
            copy.Vertices = new MeshVertexList();
            copy.Faces = new MeshFaceList();
            copy.Normals = new MeshVertexNormalList(copy);
            foreach (var v in Vertices)
                copy.Vertices.Add(v);
            foreach (var f in Faces)
                copy.Faces.Add(f);
            foreach (var n in Normals)
                copy.Normals.Add(n);
            return copy;
        }

        public Mesh DuplicateMesh()
        {
            return (Mesh)Duplicate();
        }

        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Vertices.Count; i++)
                Vertices[i] = (Point3f)(xform * (Point3d)Vertices[i]);
            for (int i = 0; i < Normals.Count; i++)
            {
                var n = xform * (Vector3d)Normals[i];
                n.Unitize();
                Normals[i] = new Vector3f((float)n.X, (float)n.Y, (float)n.Z);
            }
            return true;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            return new BoundingBox(Vertices.Select(v => (Point3d)v));
        }
    }
}
