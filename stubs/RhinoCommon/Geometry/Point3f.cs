// Stand-in for the Rhino host (RhinoCommon): a single-precision point (mesh vertices) as plain data.
namespace Rhino.Geometry
{
    public struct Point3f
    {
        public Point3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public static implicit operator Point3d(Point3f point)
        {
            return new Point3d(point.X, point.Y, point.Z);
        }

        public override string ToString()
        {
            return ((Point3d)this).ToString();
        }
    }
}
