// Stand-in for the Rhino host (RhinoCommon): a single-precision vector (mesh normals) as plain data.
namespace Rhino.Geometry
{
    public struct Vector3f
    {
        public Vector3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public static implicit operator Vector3d(Vector3f vector)
        {
            return new Vector3d(vector.X, vector.Y, vector.Z);
        }

        public override string ToString()
        {
            return ((Vector3d)this).ToString();
        }
    }
}
