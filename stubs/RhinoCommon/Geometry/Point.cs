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

        public override bool Transform(Transform xform)
        {
            Location = xform * Location;
            return true;
        }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            return new BoundingBox(Location, Location);
        }
    }
}
