// Stand-in for the Grasshopper host: the goo of a 3d point.
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    /// <summary>
    /// Plain goo here; Grasshopper's GH_Point derives from GH_GeometricGoo&lt;Point3d&gt; and also
    /// transforms, morphs and bounds its point.
    /// </summary>
    public class GH_Point : GH_Goo<Point3d>
    {
        public GH_Point()
        {
        }

        public GH_Point(Point3d value) : base(value)
        {
        }

        public override bool IsValid => true;

        public override string TypeName => "Point";

        public override string TypeDescription => "A 3d point";

        public override IGH_Goo Duplicate() => new GH_Point(m_value);

        public override string ToString() => m_value.ToString();

        public override bool CastFrom(object source)
        {
            var value = GooCast.Unwrap(source);
            if (value is Point point)
                value = point.Location;
            if (!(value is Point3d location))
                return false;
            m_value = location;
            return true;
        }

        /// <summary>
        /// Also casts to a point object (Point, GeometryBase).
        /// </summary>
        public override bool CastTo<Q>(out Q target)
        {
            if (base.CastTo(out target))
                return true;
            if (!(new Point(m_value) is Q point))
                return false;
            target = point;
            return true;
        }
    }
}
