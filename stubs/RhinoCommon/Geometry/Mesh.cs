// Stand-in for the Rhino host (RhinoCommon): a polygon mesh (vertices, faces, vertex normals) as plain data.
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    /// <summary>
    /// Holds only vertices, faces and vertex normals; a Rhino mesh also has texture coordinates,
    /// vertex colors and face normals.
    /// </summary>
    public class Mesh : GeometryBase
    {
        public Mesh()
        {
            Vertices = new MeshVertexList();
            Faces = new MeshFaceList();
            Normals = new MeshVertexNormalList();
        }

        public MeshVertexList Vertices { get; private set; }
        public MeshFaceList Faces { get; private set; }
        public MeshVertexNormalList Normals { get; private set; }

        public override GeometryBase Duplicate()
        {
            var copy = (Mesh)base.Duplicate();
            copy.Vertices = new MeshVertexList();
            copy.Faces = new MeshFaceList();
            copy.Normals = new MeshVertexNormalList();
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
    }
}
