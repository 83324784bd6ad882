// Stand-in for the Rhino host (RhinoCommon): a plane (origin and axes) as plain data.
namespace Rhino.Geometry
{
    public struct Plane
    {
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            xDirection.Unitize();
            yDirection.Unitize();
            Origin = origin;
            XAxis = xDirection;
            YAxis = yDirection;
        }

        public static Plane WorldXY => new Plane(Point3d.Origin, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0));

        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
        public Vector3d ZAxis => Vector3d.CrossProduct(XAxis, YAxis);
    }
}
