// Stand-in for the Rhino host (RhinoCommon): a line segment as plain data.
namespace Rhino.Geometry
{
    public struct Line
    {
        public Line(Point3d from, Point3d to)
        {
            From = from;
            To = to;
        }

        public Point3d From { get; set; }
        public Point3d To { get; set; }

        public double Length => From.DistanceTo(To);
    }
}
