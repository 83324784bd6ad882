// Stand-in for the Rhino host (RhinoCommon): a point object (geometry holding one location).
namespace Rhino.Geometry
{
    public class Point : GeometryBase
    {
        public Point(Point3d location)
        {
            Location = location;
        }

        public Point3d Location { get; set; }
    }
}
