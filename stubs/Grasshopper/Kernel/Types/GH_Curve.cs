// Stand-in for the Grasshopper host: the goo of a curve.
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    /// <summary>
    /// Plain goo, unlike Grasshopper's GH_Curve, a GH_GeometricGoo&lt;Curve&gt; that also casts
    /// lines, arcs and circles.
    /// </summary>
    public class GH_Curve : GH_Goo<Curve>
    {
        public GH_Curve()
        {
        }

        public GH_Curve(Curve value) : base(value)
        {
        }

        public override bool IsValid => m_value != null;

        public override string TypeName => "Curve";

        public override string TypeDescription => "A curve";

        public override IGH_Goo Duplicate() => new GH_Curve(m_value?.DuplicateCurve());

        public override string ToString() => m_value == null ? "Null curve" : m_value.GetType().Name;

        public override bool CastFrom(object source)
        {
            var value = GooCast.Unwrap(source);
            if (value is Polyline polyline)
                value = new PolylineCurve(polyline);
            if (!(value is Curve curve))
                return false;
            m_value = curve;
            return true;
        }
    }
}
