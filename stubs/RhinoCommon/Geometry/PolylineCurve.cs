// Stand-in for the Rhino host (RhinoCommon): a curve made of straight segments, as plain data.
using System.Collections.Generic;

namespace Rhino.Geometry
{
    public class PolylineCurve : Curve
    {
        private Polyline points;

        public PolylineCurve(IEnumerable<Point3d> points)
        {
            this.points = new Polyline(points);
        }

        public int PointCount => points.Count;

        public Point3d Point(int index)
        {
            return points[index];
        }

        public Polyline ToPolyline()
        {
            return new Polyline(points);
        }

        public override bool TryGetPolyline(out Polyline polyline)
        {
            polyline = ToPolyline();
            return true;
        }

        public override GeometryBase Duplicate()
        {
            var copy = (PolylineCurve)base.Duplicate();
            copy.points = ToPolyline();
            return copy;
        }
    }
}
