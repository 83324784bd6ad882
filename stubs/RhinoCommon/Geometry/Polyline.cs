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

        public bool IsClosed => Count > 2 && this[0].DistanceTo(this[Count - 1]) == 0;

        public double Length
        {
            get
            {
                double length = 0;
                for (int i = 1; i < Count; i++)
                    length += this[i - 1].DistanceTo(this[i]);
                return length;
            }
        }

        public PolylineCurve ToPolylineCurve()
        {
            return new PolylineCurve(this);
        }
    }
}
