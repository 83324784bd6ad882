// Stand-in for the Rhino host (RhinoCommon): a polyline (list of points) as plain data.
using System.Collections.Generic;

namespace Rhino.Geometry
{
    public class Polyline : List<Point3d>
    {
        public Polyline()
        {
        }

        public Polyline(IEnumerable<Point3d> points) : base(points)
        {
        }
    }
}
